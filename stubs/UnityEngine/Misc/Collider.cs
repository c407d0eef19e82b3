// Stand-in for UnityEngine colliders and Collision (physics shapes): world bounds of a box; the host sends the contact messages.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.zero); } }

        /// <summary>
        /// The box here ignores enabled and activation, while Unity gives an empty box for a
        /// disabled collider or an inactive object.
        /// </summary>
        public Bounds bounds { get { return WorldBox(transform, LocalBox); } }

        // World axis-aligned box around the eight transformed corners of a local box.
        internal static Bounds WorldBox(Transform t, Bounds b)
        {
            Vector3 min = Vector3.zero, max = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
                Vector3 p = t.TransformPoint(c);
                min = i == 0 ? p : new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = i == 0 ? p : new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public class Collider2D : Behaviour
    {
        internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.zero); } }

        public Bounds bounds { get { return Collider.WorldBox(transform, LocalBox); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset, size = Vector2.one;

        internal override Bounds LocalBox { get { return new Bounds(offset, new Vector3(size.x, size.y, 0f)); } }
    }

    public class Collision
    {
        public Collision(Collider collider, Vector3 relativeVelocity = default(Vector3))
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
