// Stand-in for NGUI: UISprite, a widget showing one sprite of an atlas. Keeps its atlas, sprite
// name and fill amount; nothing is drawn.

public class UISprite : UIWidget
{
    private UIAtlas atlasValue;
    private string spriteNameValue;
    private float fillAmountValue = 1f;

    public UIAtlas atlas
    {
        get { return atlasValue; }
        set { atlasValue = value; }
    }

    public string spriteName
    {
        get { return spriteNameValue; }
        set { spriteNameValue = value; }
    }

    /// <summary>How much of the sprite is filled, 0..1.</summary>
    public float fillAmount
    {
        get { return fillAmountValue; }
        set { fillAmountValue = value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    /// <summary>The atlas's entry for the current sprite name, or null without an atlas.</summary>
    public UISpriteData GetAtlasSprite()
    {
        return atlasValue != null ? atlasValue.GetSprite(spriteNameValue) : null;
    }
}
