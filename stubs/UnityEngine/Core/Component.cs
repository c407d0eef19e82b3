// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: shortcuts, enabled, coroutines, Invoke.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Forwards lookups and messages to the owning GameObject and life-cycle work to Engine.
    /// Setting enabled can fire OnEnable or OnDisable at once. StopCoroutine only marks routines
    /// done, so Engine drops them on its next frame. Invoke fires after Update once scaled game
    /// time reaches the delay.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string method, object arg = null, SendMessageOptions opt = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(method, arg, opt);
        }

        public void SendMessage(string method, SendMessageOptions opt) { go.SendMessage(method, opt); }

        public void SendMessageUpwards(string method, object arg = null, SendMessageOptions opt = SendMessageOptions.RequireReceiver)
        {
            go.SendMessageUpwards(method, arg, opt);
        }

        public void SendMessageUpwards(string method, SendMessageOptions opt) { go.SendMessageUpwards(method, opt); }
    }

    public class Behaviour : Component
    {
        internal bool on = true, live, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (value)
                {
                    Engine.Enable(this);
                }
                else
                {
                    Engine.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string method, object arg = null)
        {
            var m = Engine.Pick(GetType(), method, arg);
            var r = m == null ? null : m.Invoke(this, Engine.Args(m, arg)) as IEnumerator;
            return r == null ? null : Engine.StartRoutine(this, r, method);
        }

        public void StopCoroutine(string method) { Stop(c => c.name == method); }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
        public void StopAllCoroutines() { Stop(c => true); }

        void Stop(Func<Coroutine, bool> which)
        {
            foreach (var c in Engine.routines.Where(c => c.owner == this && which(c)))
            {
                c.done = true;
            }
        }

        public void Invoke(string method, float delay) { Engine.invokes.Add(new Engine.Call { b = this, m = method, t = Time.time + delay }); }

        public void CancelInvoke() { Engine.invokes.RemoveAll(x => x.b == this); }
    }
}
