// Stand-in for the Unity player loop: the host API (scenes, assets, frames) and the life-cycle calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a Unity-like player loop, one Frame call at a time, in this order: a queued scene load,
    /// Later actions, Start, FixedUpdate and physics, Update, due Invoke calls, coroutines,
    /// LateUpdate, OnAnimatorIK, OnGUI, timed destroys and async loads. FixedUpdate runs exactly
    /// once per frame with fixedDeltaTime set to that frame's scaled delta, unlike Unity's
    /// fixed-step loop, and it is skipped when that delta is zero. Components created while a scene
    /// builds are awoken only after the whole scene exists. Reset ends the session and calls every
    /// ResetStandIn in its assembly.
    /// </summary>
    public static class Engine
    {
        internal class Call
        {
            internal MonoBehaviour b;
            internal string m;
            internal float t;
        }

        class Scope : IDisposable
        {
            public void Dispose() { assetMode--; }
        }

        public static readonly List<string> OpenedUrls = new List<string>();
        internal static readonly List<Object> all = new List<Object>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static int assetMode;
        static int building, pendingLoad = -1;
        static readonly List<Component> pending = new List<Component>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        public static void Reset(string prefsPath)
        {
            // Like the end of a play session: live behaviours get OnDisable, so the game's static events drop them.
            Array.ForEach(Behaviours(), Disable);
            foreach (var o in all.Concat(assets.Values).ToArray())
            {
                var g = o as GameObject;
                foreach (var t in g != null ? g.GetComponentsInChildren<Transform>(true) : new Transform[0])
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(k => k.destroyed = true);
                }
                o.destroyed = true;
            }
            all.Clear();
            assets.Clear();
            routines.Clear();
            invokes.Clear();
            pending.Clear();
            scenes.Clear();
            loads.Clear();
            doomed.Clear();
            later.Clear();
            OpenedUrls.Clear();
            assetMode = building = 0;
            pendingLoad = -1;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.frameCount = 0;
            Application.loadedLevelName = "";
            Application.loadedLevel = -1;
            PlayerPrefs.Read(prefsPath);
            foreach (var t in typeof(Engine).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                var m = t.GetMethod("ResetStandIn", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                m?.Invoke(null, null);
            }
        }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

        public static IDisposable AssetMode()
        {
            assetMode++;
            return new Scope();
        }

        public static void Later(Action a) { later.Add(a); }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds) { Run((int)Math.Ceiling(seconds / 0.02f - 0.001f)); }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 5000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Frame();
            }
            return condition();
        }

        public static void Quit()
        {
            foreach (var b in Behaviours().Where(b => b.awoken && b.gameObject.activeInHierarchy))
            {
                Send(b, "OnApplicationQuit", null);
            }
            PlayerPrefs.Save();
        }

        public static void Frame(float dt = 0.02f)
        {
            Load();
            Time.frameCount++;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var acts = later;
            later = new List<Action>();
            foreach (var a in acts)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            Each("Start");
            if (Time.deltaTime > 0f)
            {
                Time.fixedDeltaTime = Time.deltaTime;
                Each("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            Each("Update");
            var due = invokes.FindAll(x => x.t <= Time.time);
            invokes.RemoveAll(due.Contains);
            foreach (var x in due.Where(x => !x.b.destroyed))
            {
                Send(x.b, x.m, null);
            }
            foreach (var c in routines.ToArray())
            {
                if (!c.done && c.owner.destroyed)
                {
                    c.done = true;
                }
                if (!c.done && c.Ready)
                {
                    c.Step();
                }
            }
            routines.RemoveAll(c => c.done);
            Each("LateUpdate");
            foreach (var b in Behaviours().Where(b => b.live && b.GetComponent<Animator>() != null))
            {
                Tick(b, "OnAnimatorIK", 0);
            }
            GUILayout.BeginFrame();
            Each("OnGUI");
            var dead = doomed.FindAll(d => d.Value <= Time.time);
            doomed.RemoveAll(dead.Contains);
            dead.ForEach(d => DestroyNow(d.Key));
            foreach (var op in loads.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    continue;
                }
                loads.Remove(op);
                pendingLoad = op.scene;
                Load();
                op.progress = 1f;
                op.isDone = true;
            }
            Load();
        }

        static Behaviour[] Behaviours() { return all.OfType<Behaviour>().ToArray(); }

        static void Each(string method)
        {
            foreach (var b in Behaviours())
            {
                Tick(b, method, null);
            }
        }

        static void Tick(Behaviour b, string method, object arg)
        {
            if (b.live && !b.started)
            {
                b.started = true;
                Send(b, "Start", null);
            }
            if (b.live && method != "Start")
            {
                Send(b, method, arg);
            }
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered");
                return null;
            }
            if (!async)
            {
                pendingLoad = index;
                return null;
            }
            var op = new AsyncOperation { scene = index };
            loads.Add(op);
            return op;
        }

        static void Load()
        {
            int index = pendingLoad;
            if (index < 0)
            {
                return;
            }
            pendingLoad = -1;
            foreach (var g in all.OfType<GameObject>().Where(g => (object)g.transform.p == null && !g.keep).ToArray())
            {
                DestroyNow(g);
            }
            Application.loadedLevelName = scenes[index].Key;
            Application.loadedLevel = index;
            building++;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building--;
            }
            var list = pending.ToArray();
            pending.Clear();
            foreach (var c in list)
            {
                Awaken(c);
            }
            foreach (var b in Behaviours().Where(b => b.awoken && b.gameObject.activeInHierarchy))
            {
                Send(b, "OnLevelWasLoaded", index);
            }
        }

        internal static void Created(Component c)
        {
            if (building > 0 && !c.isAsset)
            {
                pending.Add(c);
            }
            else
            {
                Awaken(c);
            }
        }

        static void Awaken(Component c)
        {
            if (building > 0 || c.destroyed || c.isAsset || c.awoken || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            c.awoken = true;
            Send(c, "Awake", null);
            var b = c as Behaviour;
            if (b != null)
            {
                Enable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.live && b.awoken && b.on && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable", null);
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable", null);
            }
        }

        internal static void Activation(GameObject g, bool on)
        {
            if (g.isAsset)
            {
                return;
            }
            foreach (var c in g.components.ToArray())
            {
                var b = c as Behaviour;
                if (on)
                {
                    Awaken(c);
                    if (b != null)
                    {
                        Enable(b);
                    }
                }
                else if (b != null)
                {
                    Disable(b);
                    routines.ForEach(r => r.done |= r.owner == b);
                }
            }
            foreach (var t in g.transform.kids.ToArray().Where(t => t.gameObject.activeSelf))
            {
                Activation(t.gameObject, on);
            }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o != null)
            {
                doomed.Add(new KeyValuePair<Object, float>(o, t > 0f ? Time.time + t : float.MinValue));
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed)
            {
                return;
            }
            var g = o as GameObject;
            var c = o as Component;
            if (c is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted");
                return;
            }
            if (g != null)
            {
                if (g.activeInHierarchy)
                {
                    Activation(g, false);
                }
                var tree = g.GetComponentsInChildren<Transform>(true);
                foreach (var k in tree.SelectMany(t => t.gameObject.components.ToArray()).Where(k => k.awoken))
                {
                    Send(k, "OnDestroy", null);
                }
                g.transform.p?.kids.Remove(g.transform);
                g.transform.p = null;
                foreach (var t in tree)
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(k => k.destroyed = true);
                }
            }
            else if (c != null)
            {
                if (c is Behaviour)
                {
                    Disable((Behaviour)c);
                }
                if (c.awoken)
                {
                    Send(c, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
            all.RemoveAll(x => x.destroyed);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(c);
            c.Step();
            return c;
        }

        internal static MethodInfo Pick(Type type, string name, object arg)
        {
            MethodInfo[] ms;
            if (!methods.TryGetValue((type, name), out ms))
            {
                ms = new MethodInfo[0];
                for (var t = type; ms.Length == 0 && t != typeof(Object); t = t.BaseType)
                {
                    ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToArray();
                }
                methods[(type, name)] = ms;
            }
            if (ms.Length < 2)
            {
                return ms.FirstOrDefault();
            }
            return ms.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault();
        }

        internal static object[] Args(MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0)
            {
                return null;
            }
            var t = ps[0].ParameterType;
            return new[] { t.IsInstanceOfType(arg) ? arg : t.IsValueType ? Activator.CreateInstance(t) : null };
        }

        internal static bool Send(Component target, string name, object arg)
        {
            var m = Pick(target.GetType(), name, arg);
            if (m == null)
            {
                return false;
            }
            try
            {
                var r = m.Invoke(target, Args(m, arg)) as IEnumerator;
                var mb = target as MonoBehaviour;
                if (r != null && mb != null)
                {
                    StartRoutine(mb, r, name);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }
}
