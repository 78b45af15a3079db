// Stand-in for SpriteStudio (the sprite animation player plug-in): SsSprite, the component that
// plays an animation. It draws nothing; it plays the placeholder animation over game time (the
// engine's Update with Time.deltaTime), PlayCount times (0 loops for ever), then stops on the last
// frame and calls AnimationFinished.
using SpriteStudio;
using UnityEngine;

public class SsSprite : MonoBehaviour
{
    public delegate void AnimationCallback(SsSprite sprite);

    /// <summary>Called once when the last of PlayCount plays ends.</summary>
    public AnimationCallback AnimationFinished;

    /// <summary>How many times Play plays the animation; 0 loops it for ever.</summary>
    public int PlayCount;

    /// <summary>Mirrors the drawing; there is no drawing here.</summary>
    public bool hFlip;

    // A sprite from a prefab carries its animation, so a new sprite starts with a placeholder one.
    private SsAnimation animation = new SsAnimation("placeholder");
    private bool playing;
    private int playsLeft;
    private float elapsed;

    /// <summary>Setting it starts the new animation from its first frame; a playing sprite plays on.</summary>
    public SsAnimation Animation
    {
        get { return animation; }
        set
        {
            animation = value;
            elapsed = 0f;
            playsLeft = PlayCount;
            if (animation == null) playing = false;
        }
    }

    /// <summary>Plays the animation from its first frame, PlayCount times.</summary>
    public void Play()
    {
        elapsed = 0f;
        playsLeft = PlayCount;
        playing = animation != null;
    }

    public void Pause()
    {
        playing = false;
    }

    /// <summary>The part of that name; a placeholder animation has none.</summary>
    public SsPart GetPart(string name)
    {
        return null;
    }

    private void Update()
    {
        if (!playing) return;
        elapsed += Time.deltaTime;
        float length = animation.Length;
        while (playing && elapsed >= length)
        {
            if (playsLeft > 0 && --playsLeft == 0)
            {
                elapsed = length;
                playing = false;
                if (AnimationFinished != null) AnimationFinished(this);
                return;
            }
            elapsed -= length;
        }
    }
}
