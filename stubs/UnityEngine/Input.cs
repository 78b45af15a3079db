// Stand-in for Unity's engine: Input. There is no touch screen: the host presses keys (the
// Android back key is Escape), each down for the one frame that follows.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static int pressedFrame = -1;

        /// <summary>Called by the host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            if (pressedFrame != Engine.frameCount + 1) pressed.Clear();
            pressedFrame = Engine.frameCount + 1;
            pressed.Add(key);
        }

        /// <summary>No key is down any more: the engine starts again.</summary>
        internal static void Reset()
        {
            pressed.Clear();
            pressedFrame = -1;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressedFrame == Engine.frameCount && pressed.Contains(key);
        }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }
}
