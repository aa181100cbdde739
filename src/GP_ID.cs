/// <summary>
/// Holds the identifier strings for 30 achievements and one leaderboard as compile-time constants,
/// so callers can use a name instead of repeating string literals. Because these are const, each
/// value is copied into any code that uses it when that code is compiled. A change here takes
/// effect only after that code is rebuilt. Members are not grouped or sorted, so find each one by
/// name rather than by position.
/// </summary>
public static class GP_ID {
	/// <summary>
	/// Part of the stars-in-a-row series, which covers 5, 10, 15, 20 and 25.
	/// </summary>
	public const string achievement_10_stars_in_row = "ACHIEVEMENT_10_STARS_IN_ROW_ID";
	/// <summary>
	/// Part of the score series, which runs from 10 to 150 in steps of 10, fifteen members in all.
	/// </summary>
	public const string achievement_scored_140 = "ACHIEVEMENT_SCORED_140_ID";
	/// <summary>
	/// Part of the items series, which covers 5, 10, 15, 20 and 25.
	/// </summary>
	public const string achievement_got_25_items = "ACHIEVEMENT_GOT_25_ITEMS_ID";
	public const string achievement_scored_40 = "ACHIEVEMENT_SCORED_40_ID";
	public const string achievement_got_10_items = "ACHIEVEMENT_GOT_10_ITEMS_ID";
	/// <summary>
	/// Part of the played-times series, which covers 20, 40, 60, 80 and 100.
	/// </summary>
	public const string achievement_played_100_times = "ACHIEVEMENT_PLAYED_100_TIMES_ID";
	public const string achievement_scored_110 = "ACHIEVEMENT_SCORED_110_ID";
	/// <summary>
	/// This is the only leaderboard identifier; every other member names an achievement.
	/// </summary>
	public const string leaderboard_trippy_trap_leaderboard = "LEADERBOARD_ID";
	public const string achievement_scored_80 = "ACHIEVEMENT_SCORED_80_ID";
	public const string achievement_scored_10 = "ACHIEVEMENT_SCORED_10_ID";
	public const string achievement_15_stars_in_row = "ACHIEVEMENT_15_STARS_IN_ROW_ID";
	public const string achievement_played_40_times = "ACHIEVEMENT_PLAYED_40_TIMES_ID";
	public const string achievement_played_80_times = "ACHIEVEMENT_PLAYED_80_TIMES_ID";
	public const string achievement_scored_150 = "ACHIEVEMENT_SCORED_150_ID";
	public const string achievement_scored_50 = "ACHIEVEMENT_SCORED_50_ID";
	public const string achievement_got_5_items = "ACHIEVEMENT_GOT_5_ITEMS_ID";
	public const string achievement_scored_120 = "ACHIEVEMENT_SCORED_120_ID";
	public const string achievement_scored_90 = "ACHIEVEMENT_SCORED_90_ID";
	public const string achievement_scored_20 = "ACHIEVEMENT_SCORED_20_ID";
	public const string achievement_5_stars_in_row = "ACHIEVEMENT_5_STARS_IN_ROW_ID";
	public const string achievement_scored_60 = "ACHIEVEMENT_SCORED_60_ID";
	public const string achievement_played_20_times = "ACHIEVEMENT_PLAYED_20_TIMES_ID";
	public const string achievement_got_20_items = "ACHIEVEMENT_GOT_20_ITEMS_ID";
	public const string achievement_scored_130 = "ACHIEVEMENT_SCORED_130_ID";
	public const string achievement_scored_30 = "ACHIEVEMENT_SCORED_30_ID";
	public const string achievement_got_15_items = "ACHIEVEMENT_GOT_15_ITEMS_ID";
	public const string achievement_played_60_times = "ACHIEVEMENT_PLAYED_60_TIMES_ID";
	public const string achievement_scored_100 = "ACHIEVEMENT_SCORED_100_ID";
	public const string achievement_20_stars_in_row = "ACHIEVEMENT_20_STARS_IN_ROW_ID";
	public const string achievement_scored_70 = "ACHIEVEMENT_SCORED_70_ID";
	public const string achievement_25_stars_in_row = "ACHIEVEMENT_25_STARS_IN_ROW_ID";
}
