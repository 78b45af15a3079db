// Stand-in for NGUI: UIScrollView. Scrolling moves the view's own transform, as in NGUI; the drag
// amount is kept. Like NGUI's, it needs a UIPanel on its object and adds one if there is none.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    private UIWidget.Pivot contentPivotValue = UIWidget.Pivot.TopLeft;
    private bool startKnown;
    private Vector3 startPosition;
    private Vector2 dragAmount;

    public UIWidget.Pivot contentPivot
    {
        get { return contentPivotValue; }
        set { contentPivotValue = value; }
    }

    private void Awake()
    {
        if (GetComponent<UIPanel>() == null) gameObject.AddComponent<UIPanel>();
        KeepStart();
    }

    private void KeepStart()
    {
        if (startKnown) return;
        startKnown = true;
        startPosition = transform.localPosition;
    }

    /// <summary>Moves the content by a local offset.</summary>
    public void MoveRelative(Vector3 relative)
    {
        KeepStart();
        transform.localPosition = transform.localPosition + relative;
    }

    /// <summary>Moves the content by a world offset (the same as a local one here: parents are not
    /// scaled or turned in the engine stand-in).</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(absolute);
    }

    /// <summary>Keeps the drag amount (0..1 on each axis); without laid-out content nothing moves.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector2(x, y);
    }

    /// <summary>Back to where the view started, at the content's pivot.</summary>
    public void ResetPosition()
    {
        KeepStart();
        transform.localPosition = startPosition;
        dragAmount = NGUIMath.GetPivotOffset(contentPivotValue);
    }
}
