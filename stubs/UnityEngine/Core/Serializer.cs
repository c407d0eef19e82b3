// Stand-in for Unity's serializer: field defaults for new objects and the deep copy behind Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Serializer
    {
        static readonly Type[] core = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object), typeof(ValueType) };

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; !core.Contains(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Can(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool Leaf(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static bool Plain(Type t)
        {
            return !Leaf(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !t.IsArray
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static bool Can(Type t)
        {
            var e = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : t;
            return Leaf(e) || Plain(e);
        }

        internal static void Defaults(object o, int depth)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(o);
                if (v == null)
                {
                    v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                        : IsList(t) || Plain(t) ? Activator.CreateInstance(t, true) : null;
                }
                // Recursion into nested plain classes stops at depth 7 here and in Copy, while
                // Unity's serializer allows a depth of 10.
                if (Plain(t) && depth < 7)
                {
                    Defaults(v, depth + 1);
                }
                f.SetValue(o, v);
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            Object c;
            if (v is Object)
            {
                return map.TryGetValue((Object)v, out c) ? c : v;
            }
            if (v == null)
            {
                return null;
            }
            var t = v.GetType();
            var a = v as Array;
            if (a != null)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    r.SetValue(Copy(a.GetValue(i), map, depth), i);
                }
                return r;
            }
            if (IsList(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v)
                {
                    l.Add(Copy(x, map, depth));
                }
                return l;
            }
            if (!Plain(t))
            {
                return v;
            }
            if (depth >= 7)
            {
                return null;
            }
            var n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map, depth));
            }
        }

        internal static Object Clone(Object o, bool place, Vector3 pos, Quaternion rot)
        {
            var map = new Dictionary<Object, Object>();
            if (o is ScriptableObject)
            {
                var s = (Object)Activator.CreateInstance(o.GetType(), true);
                CopyFields(o, s, map, 0);
                s.name = o.name + "(Clone)";
                return s;
            }
            var g = o as GameObject ?? ((Component)o).gameObject;
            var made = new List<Component>();
            var root = CloneTree(g, null, map, made);
            root.name = g.name + "(Clone)";
            root.transform.localPosition = place ? pos : g.transform.position;
            root.transform.localRotation = place ? rot : g.transform.rotation;
            foreach (var c in made)
            {
                CopyFields(c, map[c], map, 0);
            }
            foreach (var c in made)
            {
                Engine.Created((Component)map[c]);
            }
            return map[o];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            var t = n.transform;
            map[g] = n;
            map[g.transform] = t;
            t.p = parent;
            parent?.kids.Add(t);
            t.localPosition = g.transform.localPosition;
            t.localRotation = g.transform.localRotation;
            t.localScale = g.transform.localScale;
            foreach (var c in g.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                var b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)k).on = b.on;
                }
                n.Attach(k);
                map[c] = k;
                made.Add(c);
            }
            foreach (var ch in g.transform.kids)
            {
                CloneTree(ch.gameObject, t, map, made);
            }
            return n;
        }
    }
}
