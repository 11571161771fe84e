// Stand-in for Unity's Input, fed by the host: a pressed key is down for the next frame and up for
// the frame after; touches and a mouse click last one frame; the accelerometer keeps its value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F9 = 290
    }

    /// <summary>
    /// Stationary and Canceled are absent here, unlike in Unity, though the numbers of the phases
    /// present match Unity's.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _downLastFrame = new HashSet<KeyCode>();
        private static Touch[] _pendingTouches = Array.Empty<Touch>();
        private static Touch[] _touches = Array.Empty<Touch>();
        private static bool _pendingMouseDown;
        private static bool _mouseDown;

        /// <summary>
        /// The host sets this directly, while in Unity acceleration is read-only and comes from the
        /// device.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount => _touches.Length;

        public static Touch[] touches => (Touch[])_touches.Clone();

        public static Touch GetTouch(int index) => _touches[index];

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => _up.Contains(key);

        /// <summary>
        /// Buttons other than 0 always give false here, whereas Unity also reports right and middle
        /// clicks.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;

        // Host side: input for the next frame.
        public static void PressKey(KeyCode key) => _pendingKeys.Add(key);

        public static void SetTouches(params Touch[] touches) => _pendingTouches = touches;

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            _pendingMouseDown |= buttonDown;
        }

        internal static void BeginFrame()
        {
            _up = _downLastFrame;
            _downLastFrame = new HashSet<KeyCode>();
            _down = _pendingKeys;
            _pendingKeys = new HashSet<KeyCode>();
            _touches = _pendingTouches;
            _pendingTouches = Array.Empty<Touch>();
            _mouseDown = _pendingMouseDown;
            _pendingMouseDown = false;
        }

        // A key released while a scene loads is released before the new scene's first frame.
        internal static void DropKeyUps() => _up = new HashSet<KeyCode>();

        internal static void EndFrame()
        {
            _downLastFrame = _down;
            _down = new HashSet<KeyCode>();
            _up = new HashSet<KeyCode>();
            _touches = Array.Empty<Touch>();
            _mouseDown = false;
        }

        internal static void ResetAll()
        {
            _pendingKeys.Clear();
            _down.Clear();
            _up.Clear();
            _downLastFrame.Clear();
            _pendingTouches = _touches = Array.Empty<Touch>();
            _pendingMouseDown = _mouseDown = false;
            acceleration = Vector3.zero;
            mousePosition = Vector3.zero;
        }
    }
}
