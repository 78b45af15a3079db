// Stand-in for NGUI: UIAtlas and UISpriteData. The atlas art is not here: an atlas answers each
// sprite name with a placeholder entry of a fixed size, the same entry each time.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    const int PlaceholderSize = 100;

    private readonly List<UISpriteData> sprites = new List<UISpriteData>();

    internal UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        UISpriteData found = sprites.Find(s => s.name == name);
        if (found == null)
        {
            found = new UISpriteData { name = name, width = PlaceholderSize, height = PlaceholderSize };
            sprites.Add(found);
        }
        return found;
    }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
