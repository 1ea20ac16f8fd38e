// Part of the stand-in for the engine (see shared/ENGINE.md): the keyboard and mouse buttons the host holds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, int> s_DownFrame = new Dictionary<KeyCode, int>();

        internal static void Set(KeyCode key, bool down)
        {
            if (down && s_Held.Add(key)) s_DownFrame[key] = Time.s_FrameCount + 1;
            if (!down) s_Held.Remove(key);
        }

        internal static void Clear() { s_Held.Clear(); s_DownFrame.Clear(); }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_DownFrame.TryGetValue(key, out int f) && f == Time.s_FrameCount; }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        public static bool GetButton(string buttonName)
        {
            switch (buttonName)
            {
                case "Jump": return GetKey(KeyCode.Space);
                case "Fire1": return GetKey(KeyCode.LeftControl) || GetKey(KeyCode.Mouse0);
                case "Fire2": return GetKey(KeyCode.LeftAlt) || GetKey(KeyCode.Mouse1);
                // An unknown button name gives false here; Unity throws ArgumentException for a
                // button not set up in its input settings.
                default: return false;
            }
        }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                // The value jumps straight to -1, 0 or 1 here with no smoothing, as GetAxisRaw
                // would give; Unity's GetAxis eases toward it over frames.
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
                default: return 0f;
            }
        }

        private static float Axis(KeyCode pos1, KeyCode pos2, KeyCode neg1, KeyCode neg2)
        {
            float v = 0f;
            if (GetKey(pos1) || GetKey(pos2)) v += 1f;
            if (GetKey(neg1) || GetKey(neg2)) v -= 1f;
            return v;
        }
    }
}
