// Stand-in for UnityEngine.Transform: hierarchy and local/world pose.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return p; } set { SetParent(value); } }
        public Transform root { get { return (object)p == null ? this : p.root; } }
        public int childCount { get { return kids.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int i) { return kids[i]; }
        // Reads the live child list by index, so children removed meanwhile shift under it.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < kids.Count; i++)
            {
                yield return kids[i];
            }
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
            {
                t = t.kids.Find(k => k.name == n);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, p))
            {
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            p?.kids.Remove(this);
            p = parent;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = (object)p == null ? scale : Div(scale, p.lossyScale);
            }
            if (was != gameObject.activeInHierarchy)
            {
                Engine.Activation(gameObject, !was);
            }
        }

        internal Vector3 lossyScale { get { return (object)p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return (object)p == null ? localPosition : p.TransformPoint(localPosition); }
            set { localPosition = (object)p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)p == null ? localRotation : p.rotation * localRotation; }
            set { localRotation = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 v)
        {
            v = localPosition + localRotation * Vector3.Scale(localScale, v);
            return (object)p == null ? v : p.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 v)
        {
            if ((object)p != null)
            {
                v = p.InverseTransformPoint(v);
            }
            return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position, Vector3.up); }

        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
    }
}
