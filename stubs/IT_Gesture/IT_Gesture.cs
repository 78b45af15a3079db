// Stand-in for the IT_Gesture touch plug-in: its static gesture events. The real plug-in reads the
// touch screen each frame; here the engine's Input plays the host's touches, drags and pinches and
// raises these events in the frames where they happen.
using UnityEngine;

/// <summary>The scripts read the finger from Input.mousePosition, not from here.</summary>
public class DragInfo
{
}

public class PinchInfo
{
    public float magnitude;
}

public static class IT_Gesture
{
    public delegate void TouchHandler(Touch touch);
    public delegate void DragHandler(DragInfo dragInfo);
    public delegate void PinchHandler(PinchInfo pinchInfo);

    public static event TouchHandler onTouchDownE;
    public static event TouchHandler onTouchUpE;
    public static event DragHandler onDraggingStartE;
    public static event DragHandler onDraggingE;
    public static event DragHandler onDraggingEndE;
    public static event PinchHandler onPinchE;

    internal static void TouchDown(Touch touch) { if (onTouchDownE != null) onTouchDownE(touch); }
    internal static void TouchUp(Touch touch) { if (onTouchUpE != null) onTouchUpE(touch); }
    internal static void DraggingStart(DragInfo info) { if (onDraggingStartE != null) onDraggingStartE(info); }
    internal static void Dragging(DragInfo info) { if (onDraggingE != null) onDraggingE(info); }
    internal static void DraggingEnd(DragInfo info) { if (onDraggingEndE != null) onDraggingEndE(info); }
    internal static void Pinch(PinchInfo info) { if (onPinchE != null) onPinchE(info); }

    /// <summary>No handler is left when the engine starts again.</summary>
    internal static void Reset()
    {
        onTouchDownE = onTouchUpE = null;
        onDraggingStartE = onDraggingE = onDraggingEndE = null;
        onPinchE = null;
    }
}
