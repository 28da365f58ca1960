// Stand-in for the Unity engine (UnityEngine): input. The host presses, moves and releases the mouse
// in screen pixels; scripts read it in the engine's coordinates (Input.mousePosition has its origin
// bottom-left) and the pressed mouse doubles as one touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, A, D, F, Escape, Return, Backspace, Space }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Vector3 position, lastPosition;
        static bool held, wasHeld;
        static Vector2 requestedScroll;
        static KeyCode requestedKey;
        static KeyCode frameKey;
        internal static EventType? frameEvent;
        internal static Vector2 scrollDelta;

        internal static void Reset()
        {
            position = lastPosition = Vector3.zero;
            held = wasHeld = false;
            requestedScroll = Vector2.zero;
            requestedKey = frameKey = KeyCode.None;
            frameEvent = null;
        }

        /// <summary>Host: the mouse for the next frame, in pixels with the origin at the top left.</summary>
        public static void SetMouse(float x, float yFromTop, bool pressed)
        {
            position = new Vector3(x, Screen.height - yFromTop, 0);
            held = pressed;
        }
        /// <summary>Host: a scroll-wheel movement in the next frame.</summary>
        public static void Scroll(float dx, float dy) { requestedScroll = new Vector2(dx, dy); }
        /// <summary>Host: a key pressed and released in the next frame.</summary>
        public static void PressKey(KeyCode key) { requestedKey = key; }

        internal static void BeginFrame()
        {
            frameEvent = null;
            GetMouseButtonDownFlag = held && !wasHeld;
            GetMouseButtonUpFlag = !held && wasHeld;
            if (GetMouseButtonDownFlag) frameEvent = EventType.MouseDown;
            else if (GetMouseButtonUpFlag) frameEvent = EventType.MouseUp;
            else if (held && position != lastPosition) frameEvent = EventType.MouseDrag;
            moved = position != lastPosition;
            frameKey = requestedKey;
            requestedKey = KeyCode.None;
            if (frameEvent == null && frameKey != KeyCode.None) frameEvent = EventType.KeyDown;
            scrollDelta = requestedScroll;
            requestedScroll = Vector2.zero;
            if (frameEvent == null && (scrollDelta.x != 0 || scrollDelta.y != 0)) frameEvent = EventType.ScrollWheel;
            wasHeld = held;
            lastPosition = position;
        }

        static bool GetMouseButtonDownFlag, GetMouseButtonUpFlag, moved;

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && GetMouseButtonDownFlag; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && GetMouseButtonUpFlag; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && frameKey == key; }
        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && frameKey == key; }

        public static Touch[] touches
        {
            get
            {
                if (!held && !GetMouseButtonUpFlag) return new Touch[0];
                TouchPhase phase = GetMouseButtonDownFlag ? TouchPhase.Began : GetMouseButtonUpFlag ? TouchPhase.Ended
                    : moved ? TouchPhase.Moved : TouchPhase.Stationary;
                return new[] { new Touch { position = position, phase = phase } };
            }
        }
    }
}
