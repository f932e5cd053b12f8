/*
 * Stand-in for Unity's Input and Cursor. Keys and mouse movement come from the host; the buttons
 * and axes are those of Unity's default input manager. Down and up states hold for one frame.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Vector2 mouseDelta;

        internal static void Set(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) down.Add(key);
            if (!isDown && held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDelta = new Vector2(0, 0);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        static KeyCode[] Button(string name)
        {
            switch (name)
            {
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
                case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
                case "Jump": return new[] { KeyCode.Space };
                default: throw new System.ArgumentException("Input Button " + name + " is not setup.");
            }
        }

        public static bool GetButton(string name) => System.Array.Exists(Button(name), GetKey);
        public static bool GetButtonDown(string name) => System.Array.Exists(Button(name), GetKeyDown);
        public static bool GetButtonUp(string name) => System.Array.Exists(Button(name), GetKeyUp);

        public static float GetAxisRaw(string name)
        {
            switch (name)
            {
                case "Horizontal": return Pair(KeyCode.D, KeyCode.RightArrow) - Pair(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Pair(KeyCode.W, KeyCode.UpArrow) - Pair(KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return mouseDelta.x * 0.1f;
                case "Mouse Y": return mouseDelta.y * 0.1f;
                default: throw new System.ArgumentException("Input Axis " + name + " is not setup.");
            }
        }

        /// <summary>
        /// Returns the raw value here, so a keyboard axis jumps straight between -1, 0 and 1 and
        /// never takes values in between. Unity's GetAxis instead eases keyboard axes toward their
        /// target over a few frames, using the input manager's gravity and sensitivity.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);

        static float Pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;
    }
}
