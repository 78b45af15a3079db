/*
 * Internal factory interface producing a native platform configuration and a TokenClient.
 */
namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient();
    }
}
