/// <summary>
/// Google play game ids
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Being const, each value is copied into the calling code at compile time, so changing one
    /// means recompiling its users.
    /// </summary>
    public const string achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
    public const string leaderboard_high_score_ranking = "YOUR_LEADERBOARD_ID";
    public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
    public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID";
    public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
    public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
}
