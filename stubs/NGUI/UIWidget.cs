// Stand-in for NGUI: UIWidget, a rectangle with a colour, alpha, size, depth and pivot. Nothing is
// drawn; the values are kept.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    private Color colorValue = Color.white;
    private int widthValue = 100;
    private int heightValue = 100;
    private int depthValue;
    private Pivot pivotValue = Pivot.Center;

    public Color color
    {
        get { return colorValue; }
        set { colorValue = value; }
    }

    /// <summary>The alpha of the colour.</summary>
    public float alpha
    {
        get { return colorValue.a; }
        set { colorValue.a = value; }
    }

    public int width
    {
        get { return widthValue; }
        set { widthValue = value; }
    }

    public int height
    {
        get { return heightValue; }
        set { heightValue = value; }
    }

    public int depth
    {
        get { return depthValue; }
        set { depthValue = value; }
    }

    public Pivot pivot
    {
        get { return pivotValue; }
        set { pivotValue = value; }
    }

    /// <summary>Takes the size, and places the widget's pivot point inside the given rectangle.</summary>
    public override void SetRect(float x, float y, float width, float height)
    {
        Vector2 po = NGUIMath.GetPivotOffset(pivotValue);
        widthValue = Mathf.FloorToInt(width + 0.5f);
        heightValue = Mathf.FloorToInt(height + 0.5f);
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(x + po.x * width, y + po.y * height, pos.z);
    }
}
