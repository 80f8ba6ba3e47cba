// Stand-in for the Unity engine, written for this project: the object model (Object, GameObject,
// Component, Transform, Behaviour, MonoBehaviour, coroutines) and EngineHost, the host-side API
// that tests and the example program use to run frames, hand in assets and reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        // Unity's fake null: a destroyed object compares equal to null and is false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object Clone() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Copy(original);
        public static void Destroy(Object obj) => EngineHost.DestroyLater(obj);
        /// <summary>
        /// The allowDestroyingAssets argument is ignored: an asset GameObject is destroyed here,
        /// where Unity refuses to destroy assets unless the argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g is null) return;
            if (g.transform.parentT is not null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            g.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keepOnLoad, activeSelfFlag = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; internal set; }
        /// <summary>
        /// Any string is accepted, where Unity throws for a tag not defined in the project, so a
        /// misspelt tag goes unnoticed here.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parentT is null || transform.parentT.go.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        internal bool InScene => !isAsset && !destroyed;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            EngineHost.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b && InScene && activeInHierarchy) b.Activate();
            return c;
        }

        // A UI object's Transform is a RectTransform: adding one replaces the plain Transform.
        Transform ReplaceTransform(Type type)
        {
            if (type.IsInstanceOfType(transform)) return transform;
            var old = transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.go = this; t.parentT = old.parentT; t.children = old.children;
            t.localPosition = old.localPosition; t.localScale = old.localScale;
            if (t.parentT is not null) t.parentT.children[t.parentT.children.IndexOf(old)] = t;
            foreach (var ch in t.children) ch.parentT = t;
            old.destroyed = true;
            components[components.IndexOf(old)] = t;
            return transform = t;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (var ch in g.transform.children) Collect(ch.go, list, includeInactive);
        }

        // Finds an active scene object by name, or by a "a/b/c" path ending at the object ("/a/b": a is a root).
        public static GameObject Find(string name)
        {
            var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (var g in EngineHost.objects.ToArray())
            {
                if (!g.InScene || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t is null || t.name != parts[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parentT is null)) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var g in EngineHost.objects) if (g.InScene && g.tag == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name
        {
            get => go is null ? base.name : go.name;
            set { if (go is null) base.name = value; else go.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        // Called on each component of a copy made by Object.Instantiate, before the copy wakes.
        internal virtual void OnCopied() { }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent { get => parentT; set => SetParent(value); }
        /// <summary>
        /// Keeps localPosition as it is, where Unity's SetParent and the parent setter keep the
        /// world position and change the local one to match.
        /// </summary>
        public void SetParent(Transform parent)
        {
            bool was = go.InScene && go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            EngineHost.ActivationChanged(go, was);
        }

        // Finds a child (active or not) by name, or a descendant by a "a/b/c" path.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                foreach (var ch in t.children) if (ch.name == part) { next = ch; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        // Walks children by index, as Unity does (a child removed while walking shifts the rest).
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++) yield return GetChild(i);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started, enableCalled;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (go is null || !go.InScene || !go.activeInHierarchy) return;
                if (value) Activate(); else Disable();
            }
        }
        public bool isActiveAndEnabled => _enabled && go is not null && go.activeInHierarchy;

        internal void Activate()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
            if (_enabled && !enableCalled && !destroyed) { enableCalled = true; Send("OnEnable"); }
        }
        internal void Disable()
        {
            if (enableCalled) { enableCalled = false; Send("OnDisable"); }
        }
        internal virtual void Send(string message) { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        internal override void Send(string message) => EngineHost.Send(this, message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal double resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double clock;
        static int frameCount;

        public static event Action OnReset;

        public static void Frame(float deltaTime = 0.1f)
        {
            frameCount++;
            clock += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = Time.realtimeSinceStartup = (float)clock;

            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            // An async load is done in the first Frame after it was asked for, and progress jumps
            // straight from 0 to 1; Unity spreads the load over frames.
            foreach (var op in loads) { SceneManager.LoadScene(op.sceneName); op.isDone = true; op.progress = 1f; }

            foreach (var b in Live()) if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Send(b, "Start"); }
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && c.lastFrame != frameCount) Step(c);
            foreach (var t in tweens.ToArray())
            {
                bool more;
                try { more = t(); } catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more) tweens.Remove(t);
            }
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "LateUpdate");

            var dead = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var o in dead) DestroyNow(o);
        }

        public static void Frames(int count, float deltaTime = 0.1f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) MarkDestroyed(g);
            foreach (var r in resources.Values) if (r is GameObject g) MarkDestroyed(g); else r.destroyed = true;
            objects.Clear(); coroutines.Clear(); pendingDestroy.Clear(); pendingLoads.Clear(); tweens.Clear(); resources.Clear();
            SceneManager.ResetState();
            Application.ResetLog();
            clock = 0; frameCount = 0;
            Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0f;
            OnReset?.Invoke();
        }

        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject g) MarkAsset(g);
            resources[path] = asset;
        }

        static void MarkAsset(GameObject g)
        {
            g.isAsset = true;
            objects.Remove(g);
            foreach (var ch in g.transform.children) MarkAsset(ch.go);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var ch in g.transform.children) MarkDestroyed(ch.go);
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (g.InScene && g.activeInHierarchy)
                    foreach (var c in g.components) if (c is MonoBehaviour m && m.enabled && !m.destroyed) list.Add(m);
            return list;
        }

        // Messages are found by name at any visibility, on the type or its bases.
        internal static void Send(MonoBehaviour b, string name)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, name), out var m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                messages[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                // Any message that returns an IEnumerator runs as a coroutine here; Unity does
                // this for Start but not for Awake or Update.
                if (m.Invoke(b, null) is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            bool now = g.activeInHierarchy;
            if (g.InScene && wasActive != now) Walk(g, now);
        }

        static void Walk(GameObject g, bool activate)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is not Behaviour b || b.destroyed) continue;
                if (activate) b.Activate();
                else { b.Disable(); StopCoroutines(b); }
            }
            foreach (var ch in g.transform.children.ToArray()) if (ch.go.activeSelfFlag) Walk(ch.go, activate);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (b.go is null || !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void StopCoroutines(Behaviour b)
        {
            foreach (var c in coroutines.ToArray()) if (c.owner == (object)b) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds _ when clock + 1e-5 < c.resumeAt: return;
                case WWW w when !w.isDone: return;
                case AsyncOperation a when !a.isDone: return;
                case Coroutine n when !n.done: return;
            }
            c.lastFrame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds s) c.resumeAt = clock + s.seconds;
            else if (c.waitFor is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
        }

        internal static void DestroyLater(Object o)
        {
            if (o && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            // A Transform is skipped without a word, where Unity logs an error saying that a
            // Transform cannot be destroyed.
            if (!o || o is Transform) return;
            if (o is GameObject g)
            {
                if (g.InScene && g.activeInHierarchy) Walk(g, false);
                if (g.InScene) SendDestroy(g);
                RemoveTree(g);
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                return;
            }
            var c = (Component)o;
            if (c is Behaviour b && c.go.InScene)
            {
                b.Disable();
                StopCoroutines(b);
                if (b.awoken) b.Send("OnDestroy");
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        static void SendDestroy(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is Behaviour b && b.awoken && !b.destroyed) b.Send("OnDestroy");
            foreach (var ch in g.transform.children.ToArray()) SendDestroy(ch.go);
        }

        static void RemoveTree(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.components)
            {
                c.destroyed = true;
                if (c is Behaviour b) StopCoroutines(b);
            }
            foreach (var ch in g.transform.children) RemoveTree(ch.go);
        }

        // Called by SceneManager.LoadScene: every root not kept with DontDestroyOnLoad goes.
        internal static void UnloadScene()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT is null && !g.keepOnLoad) DestroyNow(g);
        }

        // Object.Instantiate: copies the whole tree; references inside the tree point at the copies.
        internal static Object Copy(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null) return original.Clone();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (var copy in map.Values) if (copy is Component c && c is not Transform) Remap(c, map);
            foreach (var copy in map.Values) if (copy is Component c) c.OnCopied();
            if (root.activeSelf) Walk(root, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, activeSelfFlag = s.activeSelfFlag };
            map[s] = g;
            g.components.Clear();
            foreach (var c in s.components)
            {
                if (c.destroyed) continue;
                // MemberwiseClone copies every field, private and non-serialized ones too, where
                // Unity's Instantiate copies only serialized fields and leaves the rest at their
                // initial values.
                var k = (Component)c.Clone();
                k.go = g;
                if (k is Behaviour b) b.awoken = b.started = b.enableCalled = false;
                g.components.Add(k);
                map[c] = k;
            }
            g.transform = (Transform)map[s.transform];
            g.transform.children = new List<Transform>();
            g.transform.parentT = parent;
            parent?.children.Add(g.transform);
            foreach (var ch in s.transform.children) CopyTree(ch.go, g.transform, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // Only fields that hold an Object or an Object[] are remapped. A List field is not
            // remapped and still points at objects of the original tree, and the copy shares the
            // same List instance with the original, where Unity gives the copy its own serialized
            // list with the references remapped.
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Object[] arr)
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is not null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
