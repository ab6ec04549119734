/// <summary>
/// Holds string constants for achievements and leaderboards. There are 38 in all: nine achievement
/// families, each with suffixes 1 through 4, and two leaderboards. Callers refer to an entry by its
/// constant name rather than repeating the string.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Declaration order is not grouped. For example, gazuaaaaa_2 to _4, do_not_bother_3 and _4,
    /// and cried_smile_3 and _4 sit further down, so look members up by name. Being const, each
    /// value is copied into every compiled use site, so changing one needs a rebuild of every
    /// assembly that reads it.
    /// </summary>
    public const string achievement_for_a_better_jump_1 = "ACHIEVEMENT_FOR_A_BETTER_JUMP_1_ID";
    /// <summary>
    /// One of the two leaderboard constants; the other, leaderboard_forest_zone, is the last
    /// member.
    /// </summary>
    public const string leaderboard_seabed_zone = "LEADERBOARD_SEABED_ZONE_ID";
    public const string achievement_cried_smile_1 = "ACHIEVEMENT_CRIED_SMILE_1_ID";
    public const string achievement_cried_smile_2 = "ACHIEVEMENT_CRIED_SMILE_2_ID";
    public const string achievement_gazuaaaaa_1 = "ACHIEVEMENT_GAZUAAAAA_1_ID";
    public const string achievement_for_a_better_jump_2 = "ACHIEVEMENT_FOR_A_BETTER_JUMP_2_ID";
    public const string achievement_for_a_better_jump_3 = "ACHIEVEMENT_FOR_A_BETTER_JUMP_3_ID";
    public const string achievement_for_a_better_jump_4 = "ACHIEVEMENT_FOR_A_BETTER_JUMP_4_ID";
    public const string achievement_limit_over_1 = "ACHIEVEMENT_LIMIT_OVER_1_ID";
    public const string achievement_limit_over_2 = "ACHIEVEMENT_LIMIT_OVER_2_ID";
    public const string achievement_limit_over_3 = "ACHIEVEMENT_LIMIT_OVER_3_ID";
    public const string achievement_limit_over_4 = "ACHIEVEMENT_LIMIT_OVER_4_ID";
    public const string achievement_the_collector_1 = "ACHIEVEMENT_THE_COLLECTOR_1_ID";
    public const string achievement_the_collector_2 = "ACHIEVEMENT_THE_COLLECTOR_2_ID";
    public const string achievement_the_collector_3 = "ACHIEVEMENT_THE_COLLECTOR_3_ID";
    public const string achievement_the_collector_4 = "ACHIEVEMENT_THE_COLLECTOR_4_ID";
    public const string achievement_more_harder_1 = "ACHIEVEMENT_MORE_HARDER_1_ID";
    public const string achievement_more_harder_2 = "ACHIEVEMENT_MORE_HARDER_2_ID";
    public const string achievement_more_harder_3 = "ACHIEVEMENT_MORE_HARDER_3_ID";
    public const string achievement_more_harder_4 = "ACHIEVEMENT_MORE_HARDER_4_ID";
    public const string achievement_do_not_bother_1 = "ACHIEVEMENT_DO_NOT_BOTHER_1_ID";
    public const string achievement_do_not_bother_2 = "ACHIEVEMENT_DO_NOT_BOTHER_2_ID";
    public const string achievement_unluck_or_luck_1 = "ACHIEVEMENT_UNLUCK_OR_LUCK_1_ID";
    public const string achievement_unluck_or_luck_2 = "ACHIEVEMENT_UNLUCK_OR_LUCK_2_ID";
    public const string achievement_unluck_or_luck_3 = "ACHIEVEMENT_UNLUCK_OR_LUCK_3_ID";
    public const string achievement_unluck_or_luck_4 = "ACHIEVEMENT_UNLUCK_OR_LUCK_4_ID";
    public const string achievement_yummy_1 = "ACHIEVEMENT_YUMMY_1_ID";
    public const string achievement_yummy_2 = "ACHIEVEMENT_YUMMY_2_ID";
    public const string achievement_yummy_3 = "ACHIEVEMENT_YUMMY_3_ID";
    public const string achievement_yummy_4 = "ACHIEVEMENT_YUMMY_4_ID";
    public const string achievement_gazuaaaaa_2 = "ACHIEVEMENT_GAZUAAAAA_2_ID";
    public const string achievement_gazuaaaaa_3 = "ACHIEVEMENT_GAZUAAAAA_3_ID";
    public const string achievement_gazuaaaaa_4 = "ACHIEVEMENT_GAZUAAAAA_4_ID";
    public const string achievement_do_not_bother_3 = "ACHIEVEMENT_DO_NOT_BOTHER_3_ID";
    public const string achievement_do_not_bother_4 = "ACHIEVEMENT_DO_NOT_BOTHER_4_ID";
    public const string achievement_cried_smile_3 = "ACHIEVEMENT_CRIED_SMILE_3_ID";
    public const string achievement_cried_smile_4 = "ACHIEVEMENT_CRIED_SMILE_4_ID";
    public const string leaderboard_forest_zone = "LEADERBOARD_FOREST_ZONE_ID";
}
