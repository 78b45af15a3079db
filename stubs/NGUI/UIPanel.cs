// Stand-in for NGUI: UIPanel, the clipping area of a scroll view. Nothing is clipped; the view has
// the size of the game's screen layout.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    // The layout size of the game's portrait screens.
    private Vector2 viewSize = new Vector2(640f, 960f);

    public Vector2 GetViewSize()
    {
        return viewSize;
    }
}
