// Stand-in for UnityEngine.GUILayout, GUILayoutOption and GUIStyle (immediate-mode GUI): records what OnGUI draws; the host clicks buttons.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public class GUIStyle
    {
        public string name;

        public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
    }

    public static class GUILayout
    {
        // Labels and button texts drawn in this frame's OnGUI pass.
        public static readonly List<string> Drawn = new List<string>();
        static readonly List<string> clicked = new List<string>(), clickable = new List<string>();

        internal static void ResetStandIn()
        {
            Drawn.Clear();
            clicked.Clear();
            clickable.Clear();
        }

        // Host: the button with this text returns true once, in the next OnGUI pass.
        public static void Click(string buttonText) { clicked.Add(buttonText); }

        internal static void BeginFrame()
        {
            Drawn.Clear();
            clickable.Clear();
            clickable.AddRange(clicked);
            clicked.Clear();
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Drawn.Add(text);
            return clickable.Remove(text);
        }

        public static void Label(string text, params GUILayoutOption[] options) { Drawn.Add(text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Drawn.Add(text); }
        /// <summary>
        /// Width and Height carry no size here and every option is ignored; Unity uses them to fix
        /// an element's size.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// Unity returns the position as scrolled by the user; here it comes back unchanged.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
