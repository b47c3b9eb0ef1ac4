// Plain stand-in of the Unity engine (no rendering): the host-driven frame loop, messages, coroutines, scene loading and the navmesh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    // Engine messages that throw are not caught: the exception leaves Frame (or the call that raised the message).
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;

        public static void Frame(float deltaTime = 0.02f)
        {
            frame++;
            Time.Advance(deltaTime);
            Input.Advance();
            for (var any = true; any;)
            {
                any = false;
                foreach (var b in Live().Where(b => !b.started))
                    if (b.enabled && Alive(b))
                    {
                        b.started = any = true;
                        if (Send(b, "Start") is IEnumerator routine)
                            StartCoroutine((MonoBehaviour)b, routine);
                    }
            }
            // Only Update is sent each frame; Unity would also send FixedUpdate and LateUpdate,
            // which no behaviour receives here.
            foreach (var b in Live().Where(b => b.started))
                if (b.enabled && Alive(b))
                    Send(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.target != null)
                    Send(i.target, i.method);
            }
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.frame != frame && Ready(c))
                    Step(c);
            coroutines.RemoveAll(c => c.done);
            LayoutGroup.Rebuild();
            SceneManager.EndOfFrame();
        }

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (var i = 0; i < count; i++)
                Frame(deltaTime);
        }

        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                g.live = false;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            SceneManager.Reset();
            NavMesh.Clear();
            Time.Reset();
            Input.Reset();
            Screen.SetResolution(1080, 1920, true);
            Application.Reset();
        }

        // Components added to a prefab before this call have already had Awake and OnEnable.
        public static GameObject Prefab(GameObject go)
        {
            SetScene(go, false);
            Sync(go);
            return go;
        }

        public static void Pointer(bool down, Vector3 position) => Input.Press(down, position);
        public static void Key(KeyCode key) => Input.Press(key);

        private static Behaviour[] Live() => objects.Where(g => g.live).SelectMany(g => g.components).OfType<Behaviour>().ToArray();
        private static bool Alive(Behaviour b) => !b.destroyed && b.gameObject.live;

        internal static object Send(object target, string name)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && Alive(b))
                Send(b, "OnEnable");
        }

        // Brings the messages of go and its children in line with whether they are now active in the scene.
        internal static void Sync(GameObject go)
        {
            var now = !go.destroyed && go.inScene && go.activeInHierarchy;
            if (now != go.live)
            {
                go.live = now;
                foreach (var b in go.components.OfType<Behaviour>().ToArray())
                {
                    if (b.destroyed || go.live != now)
                        continue;
                    if (now)
                        Wake(b);
                    else if (b.enabled && b.awoken)
                        Send(b, "OnDisable");
                }
                if (!now)
                    coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner.gameObject, go));
            }
            foreach (var t in go.transform.children.ToArray())
                Sync(t.gameObject);
        }

        private static void SetScene(GameObject g, bool inScene)
        {
            if (g.inScene != inScene)
            {
                g.inScene = inScene;
                if (inScene)
                    objects.Add(g);
                else
                    objects.Remove(g);
            }
            foreach (var t in g.transform.children)
                SetScene(t.gameObject, inScene);
        }

        internal static void Place(Transform t, Transform parent, bool worldPositionStays)
        {
            var old = t._parent;
            if (!ReferenceEquals(old, parent))
            {
                var position = t.position;
                var rotation = t.rotation;
                old?.children.Remove(t);
                t._parent = parent;
                parent?.children.Add(t);
                // Only position and rotation are restored; Unity's SetParent also adjusts the
                // local scale so that the world scale stays the same.
                if (worldPositionStays)
                {
                    t.position = position;
                    t.rotation = rotation;
                }
                if (parent is not null)
                    SetScene(t.gameObject, parent.gameObject.inScene);
            }
            Sync(t.gameObject);
            if (!ReferenceEquals(old, parent))
            {
                // Only the two parents hear of the move; Unity also sends OnTransformParentChanged
                // to the moved object, which never happens here.
                ChildrenChanged(old);
                ChildrenChanged(parent);
            }
        }

        private static void ChildrenChanged(Transform t)
        {
            if (t is not null && t.gameObject.live)
                foreach (var b in t.gameObject.components.OfType<Behaviour>().ToArray())
                    Send(b, "OnTransformChildrenChanged");
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.children.ToArray())
                    Destroy(t.gameObject);
                // Behaviours of the destroyed object get at most OnDisable, through Sync, and
                // never OnDestroy, which Unity sends to each destroyed behaviour.
                go.destroyed = true;
                Sync(go);
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
                var parent = go.transform._parent;
                parent?.children.Remove(go.transform);
                ChildrenChanged(parent);
            }
            else if (obj is Component c)
            {
                // Unlike Unity, the component's coroutines keep running after it is destroyed, and
                // it gets no OnDestroy.
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.live)
                    Send(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        internal static GameObject Clone(GameObject go, Dictionary<Object, Object> map)
        {
            var g = new GameObject(go.name) { active = go.active, layer = go.layer, live = false };
            map[go] = g;
            foreach (var c in go.components)
            {
                var n = (Component)c.Copy();
                n.gameObject = g;
                if (n is Transform t)
                {
                    t._parent = null;
                    t.children = new List<Transform>();
                    g.components[0] = g.transform = t;
                }
                else
                    g.components.Add(n);
                if (n is Behaviour b)
                    b.awoken = b.started = false;
                map[c] = n;
            }
            foreach (var child in go.transform.children)
            {
                var k = Clone(child.gameObject, map).transform;
                k._parent = g.transform;
                g.transform.children.Add(k);
            }
            return g;
        }

        // Fields of a copied component that point into the copied hierarchy are pointed at the copies; arrays and lists are copied,
        // UnityEvents start without listeners and delegates are cleared, as Unity's serialization would leave them.
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, Map(f.GetValue(c), map));
        }

        private static object Map(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case Delegate:
                    return null;
                case Array a when a.Rank == 1:
                    var array = (Array)a.Clone();
                    for (var i = 0; i < array.Length; i++)
                        array.SetValue(Map(array.GetValue(i), map), i);
                    return array;
                case IList l when l.GetType().IsGenericType && l.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(l.GetType(), l);
                    for (var i = 0; i < list.Count; i++)
                        list[i] = Map(list[i], map);
                    return list;
            }
            return v;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _:
                    return Time.time >= c.until;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
            }
            return true;
        }

        private static void Step(Coroutine c)
        {
            c.frame = frame;
            while (!c.done)
            {
                var top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                c.wait = top.Current;
                if (c.wait is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (c.wait is WaitForSeconds w)
                    c.until = Time.time + w.seconds;
                return;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static string pending;
        private static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Before any scene load this is a default Scene whose name is null, whereas in Unity a
        /// scene is always active.
        /// </summary>
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            loads.Add(op);
            return op;
        }

        // Async loads rise by 0.3 a frame up to 0.9, then load at the end of the next frame.
        internal static void EndOfFrame()
        {
            AsyncOperation done = null;
            foreach (var op in loads.ToArray())
                if (op.progress < 0.9f)
                    op.progress = Math.Min(op.progress + 0.3f, 0.9f);
                else
                {
                    loads.Remove(op);
                    pending = op.scene;
                    done = op;
                }
            if (pending == null)
                return;
            // A loaded scene brings no objects of its own: loading only destroys the root objects
            // not kept and clears the navmesh, where Unity would also build the new scene's
            // contents.
            active = new Scene(pending);
            pending = null;
            foreach (var g in Host.objects.Where(g => g.transform._parent is null && !g.keep).ToArray())
                Object.Destroy(g);
            NavMesh.Clear();
            if (done != null)
            {
                done.progress = 1;
                done.isDone = true;
            }
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            loads.Clear();
            pending = null;
            active = default;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
    }

    public static class NavMesh
    {
        private static readonly List<Vector3> data = new List<Vector3>();

        public static void Add(params Vector3[] vertices) => data.AddRange(vertices);
        /// <summary>
        /// Returns every point passed to Add since the last clear, in order; Unity instead returns
        /// the baked navmesh's triangulation with indices and areas.
        /// </summary>
        public static NavMeshTriangulation CalculateTriangulation() => new NavMeshTriangulation { vertices = data.ToArray() };
        internal static void Clear() => data.Clear();
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>
    /// An empty class: none of Unity's assertion methods can be called here.
    /// </summary>
    public static class Assert
    {
    }
}
