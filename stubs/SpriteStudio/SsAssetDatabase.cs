// Stand-in for SpriteStudio (the sprite animation player plug-in): SsAssetDatabase, the asset that
// holds a set of animations by name. It comes from Resources.Load or an asset bundle as a blank
// placeholder, and answers any name with a placeholder animation of that name.
using System.Collections.Generic;
using SpriteStudio;

public class SsAssetDatabase : UnityEngine.Object
{
    private readonly Dictionary<string, SsAnimation> animations = new Dictionary<string, SsAnimation>();

    /// <summary>The animation of that name; the same one each time it is asked for.</summary>
    public SsAnimation GetAnime(string name)
    {
        SsAnimation anime;
        if (!animations.TryGetValue(name, out anime))
        {
            anime = new SsAnimation(name);
            animations.Add(name, anime);
        }
        return anime;
    }
}
