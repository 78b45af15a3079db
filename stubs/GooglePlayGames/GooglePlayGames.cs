// Stand-in for the Google Play Games plug-in: the types that the plug-in's files under
// src/GooglePlayGames/ name and do not hold. Nothing here signs in or talks to the service.
namespace GooglePlayGames.BasicApi
{
    /// <summary>How a request to the service ended.</summary>
    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>One event of the game, as the service counts it.</summary>
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>An invitation to a multiplayer match.</summary>
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>The native client's platform settings.</summary>
    public class PlatformConfiguration
    {
    }
}
