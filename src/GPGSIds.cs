#pragma warning disable 1591

/// <summary>
/// Because these are const fields, their values are copied into the code that reads them at compile
/// time, so callers see a changed value only after they are rebuilt.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// Entries are not grouped by theme: score thresholds, game counts, collections and first-time
    /// achievements are interleaved, so look them up by name rather than by position.
    /// </summary>
    public const string achievement_first_energy_point = "<ACHIEVEMENT_FIRST_ENERGY_POINT_ID>";
    public const string achievement_score_125_points = "<ACHIEVEMENT_SCORE_125_POINTS_ID>";
    /// <summary>
    /// The only leaderboard id here; every other constant is an achievement id.
    /// </summary>
    public const string leaderboard_best_score = "<LEADERBOARD_BEST_SCORE_ID>";
    /// <summary>
    /// Score achievements form a ladder from 5 to 200 points, spread across this list.
    /// </summary>
    public const string achievement_score_30_points = "<ACHIEVEMENT_SCORE_30_POINTS_ID>";
    public const string achievement_5_in_one = "<ACHIEVEMENT_5_IN_ONE_ID>";
    public const string achievement_score_50_points = "<ACHIEVEMENT_SCORE_50_POINTS_ID>";
    /// <summary>
    /// Play-count achievements run from 5 to 200 games and are also scattered through the list.
    /// </summary>
    public const string achievement_play_5_games = "<ACHIEVEMENT_PLAY_5_GAMES_ID>";
    public const string achievement_score_5_points = "<ACHIEVEMENT_SCORE_5_POINTS_ID>";
    public const string achievement_score_100_points = "<ACHIEVEMENT_SCORE_100_POINTS_ID>";
    public const string achievement_play_150_games = "<ACHIEVEMENT_PLAY_150_GAMES_ID>";
    public const string achievement_score_175_points = "<ACHIEVEMENT_SCORE_175_POINTS_ID>";
    public const string achievement_first_background = "<ACHIEVEMENT_FIRST_BACKGROUND_ID>";
    public const string achievement_score_75_points = "<ACHIEVEMENT_SCORE_75_POINTS_ID>";
    public const string achievement_score_25_points = "<ACHIEVEMENT_SCORE_25_POINTS_ID>";
    public const string achievement_score_200_points = "<ACHIEVEMENT_SCORE_200_POINTS_ID>";
    public const string achievement_play_200_games = "<ACHIEVEMENT_PLAY_200_GAMES_ID>";
    public const string achievement_play_100_games = "<ACHIEVEMENT_PLAY_100_GAMES_ID>";
    public const string achievement_play_10_games = "<ACHIEVEMENT_PLAY_10_GAMES_ID>";
    /// <summary>
    /// The all-skins and all-backgrounds achievements pair with the first-skin and first-background
    /// ones further down.
    /// </summary>
    public const string achievement_all_skins = "<ACHIEVEMENT_ALL_SKINS_ID>";
    public const string achievement_score_150_points = "<ACHIEVEMENT_SCORE_150_POINTS_ID>";
    public const string achievement_10_in_one = "<ACHIEVEMENT_10_IN_ONE_ID>";
    public const string achievement_play_25_games = "<ACHIEVEMENT_PLAY_25_GAMES_ID>";
    public const string achievement_score_10_points = "<ACHIEVEMENT_SCORE_10_POINTS_ID>";
    public const string achievement_first_skin = "<ACHIEVEMENT_FIRST_SKIN_ID>";
    public const string achievement_all_backgrounds = "<ACHIEVEMENT_ALL_BACKGROUNDS_ID>";
    public const string achievement_play_50_games = "<ACHIEVEMENT_PLAY_50_GAMES_ID>";
    public const string achievement_score_40_points = "<ACHIEVEMENT_SCORE_40_POINTS_ID>";
}
