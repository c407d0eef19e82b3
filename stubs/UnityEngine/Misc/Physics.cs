// Stand-in for UnityEngine.Physics, Physics2D and ForceMode (physics engine): gravity and the step that moves bodies; no collision detection.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        internal static void ResetStandIn() { gravity = new Vector3(0f, -9.81f, 0f); }

        internal static void Simulate(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(dt);
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Step(dt);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        internal static void ResetStandIn() { gravity = new Vector2(0f, -9.81f); }
    }
}
