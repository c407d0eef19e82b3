// Stand-in for UnityEngine.GameObject: components, activation, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.assetMode > 0;
            if (!isAsset)
            {
                Engine.all.Add(this);
            }
            Attach(tr = new Transform());
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored as the tag here, while Unity throws a UnityException when the tag
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && ((object)tr.p == null || tr.p.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.Activation(this, value);
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            c.isAsset = isAsset;
            components.Add(c);
            if (!isAsset)
            {
                Engine.all.Add(c);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            Serializer.Defaults(c, 0);
            Attach(c);
            Engine.Created(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool all)
        {
            if (!all && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(components.OfType<T>());
            foreach (var t in tr.kids)
            {
                t.gameObject.Collect(list, all);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = tr; (object)t != null; t = t.p)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    foreach (var c in t.gameObject.components.OfType<T>())
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        public void SendMessage(string method, object arg = null, SendMessageOptions opt = SendMessageOptions.RequireReceiver)
        {
            Deliver(method, arg, opt, false);
        }

        public void SendMessage(string method, SendMessageOptions opt) { Deliver(method, null, opt, false); }

        public void SendMessageUpwards(string method, object arg = null, SendMessageOptions opt = SendMessageOptions.RequireReceiver)
        {
            Deliver(method, arg, opt, true);
        }

        public void SendMessageUpwards(string method, SendMessageOptions opt) { Deliver(method, null, opt, true); }

        void Deliver(string method, object arg, SendMessageOptions opt, bool up)
        {
            bool got = false;
            for (var g = this; g != null; g = up && (object)g.tr.p != null ? g.tr.p.gameObject : null)
            {
                foreach (var c in g.components.ToArray())
                {
                    got |= !c.destroyed && Engine.Send(c, method, arg);
                }
            }
            if (!got && opt == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }
    }
}
