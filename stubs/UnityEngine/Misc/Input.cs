// Stand-in for UnityEngine.Input and KeyCode (keyboard input): keys the host holds down.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        // Held key -> the frame in which it went down.
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        internal static void ResetStandIn() { held.Clear(); }

        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) held.Remove(key);
            else if (!held.ContainsKey(key)) held[key] = Time.frameCount + 1;
        }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }

        public static bool GetKeyDown(KeyCode key)
        {
            int f;
            return held.TryGetValue(key, out f) && f == Time.frameCount;
        }
    }
}
