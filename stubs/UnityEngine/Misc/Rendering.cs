// Stand-in for UnityEngine rendering objects (Camera, Projector, RenderSettings, Material, Texture, Texture2D): state only, nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                // Unity gives null when no enabled camera is tagged MainCamera; this stub falls
                // back to another enabled camera.
                Camera first = null;
                foreach (var c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }
    }

    public class Projector : Behaviour
    {
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static float fogDensity, fogStartDistance;
        public static Material skybox;

        static RenderSettings() { ResetStandIn(); }

        internal static void ResetStandIn()
        {
            fog = false;
            fogColor = new Color(0.5f, 0.5f, 0.5f);
            fogDensity = 0.01f;
            fogStartDistance = 0f;
            skybox = null;
        }
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
