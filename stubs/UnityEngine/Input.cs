// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (the Unity engine is not available here): the host sets touches and keys through Engine; Down/Up and phases are worked out per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // Set by Engine (host side).
        internal static readonly List<Touch> _touchTarget = new List<Touch>();
        internal static readonly HashSet<KeyCode> _keyTarget = new HashSet<KeyCode>();

        // State of the current frame.
        static readonly bool[] _held = new bool[3], _wasHeld = new bool[3];
        static Vector3 _mousePosition;
        static Touch[] _touches = new Touch[0];
        static HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _prevKeys = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;

        public static Vector3 mousePosition => _mousePosition;
        public static bool GetMouseButtonDown(int button) => _held[button] && !_wasHeld[button];
        public static bool GetMouseButtonUp(int button) => !_held[button] && _wasHeld[button];

        public static int touchCount => _touches.Length;
        public static Touch[] touches => (Touch[])_touches.Clone();
        public static Touch GetTouch(int index) => _touches[index];

        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key) && !_prevKeys.Contains(key);

        internal static void BeginFrame()
        {
            var previous = new Dictionary<int, Touch>();
            foreach (var t in _touches) if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) previous[t.fingerId] = t;
            var now = new List<Touch>();
            var targets = multiTouchEnabled || _touchTarget.Count == 0 ? _touchTarget : _touchTarget.GetRange(0, 1);
            foreach (var target in targets)
            {
                var t = target;
                t.deltaTime = Time.unscaledDeltaTime;
                t.rawPosition = t.position;
                if (previous.TryGetValue(t.fingerId, out var before))
                {
                    t.deltaPosition = t.position - before.position;
                    t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                    t.tapCount = before.tapCount;
                    previous.Remove(t.fingerId);
                }
                else
                {
                    t.deltaPosition = Vector2.zero;
                    t.phase = TouchPhase.Began;
                    // tapCount stays at 1 for the whole life of a touch, while Unity counts quick
                    // repeated taps.
                    t.tapCount = 1;
                }
                now.Add(t);
            }
            foreach (var gone in previous.Values)
            {
                var t = gone;
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
                now.Add(t);
            }
            _touches = now.ToArray();

            Array.Copy(_held, _wasHeld, 3);
            Array.Clear(_held, 0, 3);
            // The mouse exists here only as simulated from the first touch target: buttons 1 and 2
            // are never held, and the position drops to zero once no touch remains, unlike Unity,
            // which reads the real mouse.
            if (_touchTarget.Count > 0 && simulateMouseWithTouches)
            {
                _held[0] = true;
                _mousePosition = _touchTarget[0].position;
            }
            else if (_touches.Length > 0 && simulateMouseWithTouches) _mousePosition = _touches[0].position;
            else _mousePosition = Vector3.zero;

            _prevKeys = _keys;
            _keys = new HashSet<KeyCode>(_keyTarget);
        }

        internal static void Reset()
        {
            _mousePosition = Vector3.zero;
            Array.Clear(_held, 0, 3);
            Array.Clear(_wasHeld, 0, 3);
            _touchTarget.Clear();
            _touches = new Touch[0];
            _keyTarget.Clear();
            _keys = new HashSet<KeyCode>();
            _prevKeys = new HashSet<KeyCode>();
            multiTouchEnabled = true;
        }
    }
}
