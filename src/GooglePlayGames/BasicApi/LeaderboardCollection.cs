/*
 * Enum choosing public or social leaderboard scope, numbered from 1.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }
}
