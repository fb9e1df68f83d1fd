// Stand-in for the Unity engine: Input, whose keys, axes, mouse and touches the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysAtFrameStart = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        public static Touch[] touches { get { return touchList; } }
        public static int touchCount { get { return touchList.Length; } }

        public static bool GetKey(KeyCode key) { return keysAtFrameStart.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysAtFrameStart.Contains(key) && !keysLastFrame.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keysAtFrameStart.Contains(key) && keysLastFrame.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>
        /// A name never set by the host gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        /// <summary>Keys held at a frame's start stay as they are for the whole frame.</summary>
        internal static void BeginFrame()
        {
            keysAtFrameStart.Clear();
            keysAtFrameStart.UnionWith(keys);
        }

        internal static void EndFrame()
        {
            keysLastFrame.Clear();
            keysLastFrame.UnionWith(keysAtFrameStart);
        }

        internal static void Reset()
        {
            keys.Clear();
            keysLastFrame.Clear();
            keysAtFrameStart.Clear();
            axes.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
