/// <summary>
/// The ID's used for achievements and leaderboards in Google Play Game Services.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// Every field is a const string, so C# copies its value into each compiled caller, and other
    /// assemblies see a changed value only after they are rebuilt. Fields are not sorted by
    /// category or threshold, so find an entry by its name rather than by its position.
    /// </summary>
    public const string achievement_80_points = "YOUR_ACHIEVEMENT_ID_80_POINTS";
    public const string achievement_5_epic = "YOUR_ACHIEVEMENT_ID_5_EPIC";
    public const string achievement_500_games = "YOUR_ACHIEVEMENT_ID_500_GAMES";
    public const string achievement_all_music = "YOUR_ACHIEVEMENT_ID_ALL_MUSIC";
    public const string achievement_1_music = "YOUR_ACHIEVEMENT_ID_1_MUSIC";
    public const string achievement_250_overload = "YOUR_ACHIEVEMENT_ID_250_OVERLOAD";
    /// <summary>
    /// Names ending in _games form a series of eight fields: 5, 50, 100, 200, 500, 1000, 2500 and
    /// 5000.
    /// </summary>
    public const string achievement_5_games = "YOUR_ACHIEVEMENT_ID_5_GAMES";
    /// <summary>
    /// Names ending in _points form a series of fifteen fields spread through the class: 10 through
    /// 90 in steps of ten, then 100, 125, 150, 175, 200 and 250.
    /// </summary>
    public const string achievement_10_points = "YOUR_ACHIEVEMENT_ID_10_POINTS";
    public const string achievement_70_points = "YOUR_ACHIEVEMENT_ID_70_POINTS";
    public const string achievement_all_epic = "YOUR_ACHIEVEMENT_ID_ALL_EPIC";
    public const string achievement_10_common = "YOUR_ACHIEVEMENT_ID_10_COMMON";
    public const string achievement_all_special = "YOUR_ACHIEVEMENT_ID_ALL_SPECIAL";
    public const string achievement_125_points = "YOUR_ACHIEVEMENT_ID_125_POINTS";
    /// <summary>
    /// This is the only leaderboard field, and every other field name here begins with
    /// achievement_.
    /// </summary>
    public const string leaderboard_trippy_trap_leaderboard = "YOUR_LEADERBOARD_ID";
    public const string achievement_60_points = "YOUR_ACHIEVEMENT_ID_60_POINTS";
    public const string achievement_250_slowdown = "YOUR_ACHIEVEMENT_ID_250_SLOWDOWN";
    public const string achievement_200_games = "YOUR_ACHIEVEMENT_ID_200_GAMES";
    /// <summary>
    /// The common, epic and special series each have three fields: a 1 step, a second step (10 for
    /// common, 5 for epic and special) and an all_ field. The music series has only 1 and all.
    /// </summary>
    public const string achievement_1_common = "YOUR_ACHIEVEMENT_ID_1_COMMON";
    public const string achievement_2500_games = "YOUR_ACHIEVEMENT_ID_2500_GAMES";
    public const string achievement_100_slowdown = "YOUR_ACHIEVEMENT_ID_100_SLOWDOWN";
    public const string achievement_175_points = "YOUR_ACHIEVEMENT_ID_175_POINTS";
    public const string achievement_50_overload = "YOUR_ACHIEVEMENT_ID_50_OVERLOAD";
    public const string achievement_1_special = "YOUR_ACHIEVEMENT_ID_1_SPECIAL";
    public const string achievement_50_points = "YOUR_ACHIEVEMENT_ID_50_POINTS";
    public const string achievement_500_overload = "YOUR_ACHIEVEMENT_ID_500_OVERLOAD";
    public const string achievement_150_slowdown = "YOUR_ACHIEVEMENT_ID_150_SLOWDOWN";
    public const string achievement_40_points = "YOUR_ACHIEVEMENT_ID_40_POINTS";
    /// <summary>
    /// The _overload and _slowdown series use the same eight steps: 1, 5, 20, 50, 100, 150, 250 and
    /// 500.
    /// </summary>
    public const string achievement_1_overload = "YOUR_ACHIEVEMENT_ID_1_OVERLOAD";
    public const string achievement_200_points = "YOUR_ACHIEVEMENT_ID_200_POINTS";
    public const string achievement_20_overload = "YOUR_ACHIEVEMENT_ID_20_OVERLOAD";
    public const string achievement_50_slowdown = "YOUR_ACHIEVEMENT_ID_50_SLOWDOWN";
    public const string achievement_250_points = "YOUR_ACHIEVEMENT_ID_250_POINTS";
    public const string achievement_5_overload = "YOUR_ACHIEVEMENT_ID_5_OVERLOAD";
    public const string achievement_100_games = "YOUR_ACHIEVEMENT_ID_100_GAMES";
    public const string achievement_1_slowdown = "YOUR_ACHIEVEMENT_ID_1_SLOWDOWN";
    public const string achievement_30_points = "YOUR_ACHIEVEMENT_ID_30_POINTS";
    public const string achievement_20_slowdown = "YOUR_ACHIEVEMENT_ID_20_SLOWDOWN";
    public const string achievement_100_points = "YOUR_ACHIEVEMENT_ID_100_POINTS";
    public const string achievement_5_slowdown = "YOUR_ACHIEVEMENT_ID_5_SLOWDOWN";
    public const string achievement_150_points = "YOUR_ACHIEVEMENT_ID_150_POINTS";
    public const string achievement_all_common = "YOUR_ACHIEVEMENT_ID_ALL_COMMON";
    public const string achievement_1000_games = "YOUR_ACHIEVEMENT_ID_1000_GAMES";
    public const string achievement_500_slowdown = "YOUR_ACHIEVEMENT_ID_500_SLOWDOWN";
    public const string achievement_5_special = "YOUR_ACHIEVEMENT_ID_5_SPECIAL";
    public const string achievement_5000_games = "YOUR_ACHIEVEMENT_ID_5000_GAMES";
    public const string achievement_90_points = "YOUR_ACHIEVEMENT_ID_90_POINTS";
    public const string achievement_20_points = "YOUR_ACHIEVEMENT_ID_20_POINTS";
    public const string achievement_150_overload = "YOUR_ACHIEVEMENT_ID_150_OVERLOAD";
    public const string achievement_50_games = "YOUR_ACHIEVEMENT_ID_50_GAMES";
    public const string achievement_1_epic = "YOUR_ACHIEVEMENT_ID_1_EPIC";
    public const string achievement_100_overload = "YOUR_ACHIEVEMENT_ID_100_OVERLOAD";
}
