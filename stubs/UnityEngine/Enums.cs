// Stand-in for Unity's engine enums, with the members that the game's scripts use.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        IPhonePlayer,
        Android,
    }

    public enum FilterMode
    {
        Bilinear,
    }

    public enum TextureFormat
    {
        ARGB32,
        RGBA32,
    }

    public enum TextureWrapMode
    {
        Clamp,
    }

    public enum ScreenOrientation
    {
        AutoRotation,
    }
}
