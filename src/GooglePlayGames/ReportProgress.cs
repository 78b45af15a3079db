/*
 * Delegate type passing an id and progress value, then calling back with a bool.
 */
namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
