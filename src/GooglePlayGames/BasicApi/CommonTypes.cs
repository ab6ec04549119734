/*
 * Enumerations with explicit integer values, shared by the games API: the data source, popup
 * placement, leaderboard queries and video capture settings.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where data is read from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Being 0, ReadCacheOrNetwork is the default value of any DataSource field that is never
        /// assigned.
        /// </summary>
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Placement of popups on the screen.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// These values equal the android.view.Gravity constants of the same names.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }

    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1 here and in the two enums below, below every real member.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1,
    }

    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
    }

    public enum VideoQualityLevel
    {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }
}
