namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Implemented by the game to resolve a conflict when saving a game.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses the metadata that was supplied for resolve the conflict.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
