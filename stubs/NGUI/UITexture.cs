// Stand-in for NGUI: UITexture, a widget showing a whole texture. Keeps the texture; nothing is
// drawn.
using UnityEngine;

public class UITexture : UIWidget
{
    private Texture mainTextureValue;

    public Texture mainTexture
    {
        get { return mainTextureValue; }
        set { mainTextureValue = value; }
    }
}
