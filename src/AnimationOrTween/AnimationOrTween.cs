using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    ///  Desired direction
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Play in reverse
        /// </summary>
        Reverse = -1,

        /// <summary>
        /// Toggle the current direction
        /// </summary>
        Toggle = 0,

        /// <summary>
        /// Play forward
        /// </summary>
        Forward = 1,
    }

    /// <summary>
    ///  What to do if the object is disabled.
    /// </summary>
    public enum EnableCondition
    {
        /// <summary>
        /// Ignore the call.
        /// </summary>
        DoNothing = 0,

        /// <summary>
        /// Instantly enable the object and then play the animation.
        /// </summary>
        EnableThenPlay = 1,
    }

    /// <summary>
    ///  What to do after the animation completes.
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Do not disable the game object after the animation completes.
        /// </summary>
        DoNotDisable = 0,

        /// <summary>
        /// Disables the game object once the animation completes and plays forward
        /// </summary>
        DisableAfterForward = 1,

        /// <summary>
        /// Disables the game object once the animation completes and play reverse
        /// </summary>
        DisableAfterReverse = -1,
    }
}
