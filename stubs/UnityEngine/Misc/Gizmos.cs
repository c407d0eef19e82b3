// Stand-in for UnityEngine.Gizmos and WWW (editor drawing, URL escaping): gizmos draw nothing; EscapeURL form-encodes.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        internal static void ResetStandIn() { color = Color.white; }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class WWW
    {
        // Form URL encoding of UTF-8 text: space becomes '+', other reserved bytes %xx.
        public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
    }
}
