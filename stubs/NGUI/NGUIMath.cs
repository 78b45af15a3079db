// Stand-in for NGUI: NGUIMath, the pivot arithmetic that the game calls.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Where the pivot lies inside a rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        float x = 0.5f, y = 0.5f;
        if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.BottomLeft) x = 0f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) x = 1f;
        if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) y = 1f;
        else if (pv == UIWidget.Pivot.BottomLeft || pv == UIWidget.Pivot.Bottom || pv == UIWidget.Pivot.BottomRight) y = 0f;
        return new Vector2(x, y);
    }
}
