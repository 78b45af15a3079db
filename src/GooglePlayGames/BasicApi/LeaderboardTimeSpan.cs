/*
 * Enum of daily, weekly and all-time leaderboard spans, numbered 1 to 3.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }
}
