// Stand-in for SpriteStudio (the sprite animation player plug-in): an animation asset. The game's
// animations are not here: each is a placeholder of fixed, finite length that draws nothing.
// It lies in the SpriteStudio namespace, which OpeningAnimationSceneController imports; no caller
// names the type.
namespace SpriteStudio
{
    public class SsAnimation : UnityEngine.Object
    {
        /// <summary>Every placeholder animation: 30 frames at 30 frames a second, one second.</summary>
        internal const int FrameCount = 30;
        internal const int FramesPerSecond = 30;

        internal SsAnimation(string name)
        {
            this.name = name;
        }

        /// <summary>Seconds that one play takes.</summary>
        internal float Length
        {
            get { return (float)FrameCount / FramesPerSecond; }
        }
    }
}
