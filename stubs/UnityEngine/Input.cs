// Stand-in for the Unity engine (UnityEngine.Input, Touch): input typed into the host, held for
// one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<int> downButtons = new HashSet<int>();
        static readonly HashSet<KeyCode> downKeys = new HashSet<KeyCode>(), upKeys = new HashSet<KeyCode>();
        static Touch[] frameTouches = new Touch[0];
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return frameTouches; } }
        public static bool GetMouseButtonDown(int b) { return downButtons.Contains(b); }
        public static bool GetKeyDown(KeyCode k) { return downKeys.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return upKeys.Contains(k); }

        /// <summary>Host side: a tap at a screen point, seen as mouse button 0 and a began touch this frame.</summary>
        public static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            downButtons.Add(0);
            frameTouches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
        }
        /// <summary>Host side: a key pressed and released this frame.</summary>
        public static void Key(KeyCode k) { downKeys.Add(k); upKeys.Add(k); }
        internal static void EndFrame()
        {
            downButtons.Clear(); downKeys.Clear(); upKeys.Clear();
            frameTouches = new Touch[0];
        }
        internal static void Clear() { EndFrame(); }
    }

    public enum KeyCode { None, Escape, Return, Space, Backspace }
}
