// Stand-in for Unity's engine: Input. There is no touch screen: the host presses keys (the Android
// back key is Escape), each down for the one frame that follows, and plays touches at screen points:
// a touch presses in one frame and releases in the next; a drag presses, moves over ten frames and
// releases; a pinch spreads the fingers in one frame. Each frame of them sets the mouse (the first
// finger) and raises IT_Gesture's events, as the touch plug-in would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public struct Touch
    {
    }

    public static class Input
    {
        const int DragFrames = 10;

        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static int pressedFrame = -1;
        static readonly Queue<Action> touchFrames = new Queue<Action>();
        static int mouseDownFrame = -1;
        static Vector3 mouse;

        /// <summary>Called by the host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            if (pressedFrame != Engine.frameCount + 1) pressed.Clear();
            pressedFrame = Engine.frameCount + 1;
            pressed.Add(key);
        }

        /// <summary>Called by the host: a finger presses at the screen point and lifts in the frame after.</summary>
        public static void Touch(float x, float y)
        {
            Vector2 at = new Vector2(x, y);
            touchFrames.Enqueue(() => Down(at));
            touchFrames.Enqueue(() => IT_Gesture.TouchUp(new Touch()));
        }

        /// <summary>Called by the host: a finger presses at the screen point, moves by the delta over
        /// ten frames, and lifts.</summary>
        public static void Drag(float x, float y, float dx, float dy)
        {
            touchFrames.Enqueue(() => Down(new Vector2(x, y)));
            touchFrames.Enqueue(() => IT_Gesture.DraggingStart(new DragInfo()));
            for (int i = 1; i <= DragFrames; i++)
            {
                Vector2 at = new Vector2(x + dx * i / DragFrames, y + dy * i / DragFrames);
                touchFrames.Enqueue(() => { mouse = at; IT_Gesture.Dragging(new DragInfo()); });
            }
            touchFrames.Enqueue(() =>
            {
                IT_Gesture.DraggingEnd(new DragInfo());
                IT_Gesture.TouchUp(new Touch());
            });
        }

        /// <summary>Called by the host: two fingers spread by the delta in screen points (closing
        /// when negative).</summary>
        public static void Pinch(float delta)
        {
            touchFrames.Enqueue(() => IT_Gesture.Pinch(new PinchInfo { magnitude = delta }));
        }

        static void Down(Vector2 at)
        {
            mouse = at;
            mouseDownFrame = Engine.frameCount;
            IT_Gesture.TouchDown(new Touch());
        }

        /// <summary>Called by the engine at the start of each frame: plays that frame of the touches.</summary>
        internal static void NextFrame()
        {
            if (touchFrames.Count > 0) touchFrames.Dequeue()();
        }

        /// <summary>No key or finger is down any more: the engine starts again.</summary>
        internal static void Reset()
        {
            pressed.Clear();
            pressedFrame = -1;
            touchFrames.Clear();
            mouseDownFrame = -1;
            mouse = Vector3.zero;
            IT_Gesture.Reset();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressedFrame == Engine.frameCount && pressed.Contains(key);
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownFrame == Engine.frameCount; }

        public static Vector3 mousePosition { get { return mouse; } }
    }
}
