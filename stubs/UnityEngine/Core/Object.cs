// Stand-in for the Unity engine core (UnityEngine.Object, ScriptableObject, attributes): names, destroy, clone, find.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed, isAsset;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public int GetInstanceID() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an || bn)
            {
                return (an || a.destroyed) && (bn || b.destroyed);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object o, float t = 0f) { Engine.Destroy(o, t); }

        public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null)
            {
                // Any object's GameObject is marked here, even a child's, while Unity applies
                // DontDestroyOnLoad only to root objects and warns otherwise.
                g.keep = true;
            }
        }

        public static Object Instantiate(Object o) { return Serializer.Clone(o, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) { return Serializer.Clone(o, true, pos, rot); }

        public static T Instantiate<T>(T o) where T : Object { return (T)Instantiate((Object)o); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type t)
        {
            return Engine.all.Where(o => t.IsInstanceOfType(o) && !o.destroyed
                && (o as GameObject ?? ((Component)o).gameObject).activeInHierarchy).ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type t)
        {
            var o = (ScriptableObject)Activator.CreateInstance(t, true);
            // Only field defaults are filled here, with no Awake or OnEnable call, unlike Unity's
            // CreateInstance, which calls both on the new instance.
            Serializer.Defaults(o, 0);
            return o;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped here, while Unity's RangeAttribute keeps them in its public min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
