namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Represents a callback function that is called when there is a conflict in saving a
    /// game. It gives the game a chance to resolve the conflict.
    /// </summary>
    /// <param name="resolver">Conflict resolver.</param>
    /// <param name="original">Original.</param>
    /// <param name="originalData">Original data.</param>
    /// <param name="unmerged">Unmerged.</param>
    /// <param name="unmergedData">Unmerged data.</param>
    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);
}
