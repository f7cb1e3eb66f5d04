// Stand-in for the Unity engine's player loop: scenes and prefabs that the host registers, messages, coroutines,
// triggers, tweens, destroys and scene loads, frame by frame. Nothing is drawn. examples/Play and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        public const float FrameTime = 1f / 30;
        internal static int frame;
        internal static float time;
        internal static bool building, quit;
        internal static string activeScene, pendingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        #region host side
        /// <summary>Forgets every object, registration and input; PlayerPrefs then use the given file.</summary>
        public static void Reset(string prefsFile = null)
        {
            foreach (var g in objects.ToArray()) DestroyNow(g);
            foreach (var list in new IList[] { destroys, nextFrame, tweens, loads, coroutines }) list.Clear();
            scenes.Clear();
            resources.Clear();
            touching.Clear();
            frame = 0;
            time = 0;
            quit = false;
            activeScene = pendingScene = null;
            Input.keys = new Presses();
            Input.gyro = new Gyroscope();
            ETCInput.controls = new Presses();
            PlayerPrefs.Use(prefsFile);
            Random.Reseed();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds a tree outside every scene: it gets no messages and is only copied.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = building;
            building = true;
            var root = build();
            building = was;
            foreach (var t in Tree(root.transform))
            {
                t.gameObject.isPrefab = true;
                objects.Remove(t.gameObject);
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>()) behaviours.Remove(b);
            }
            return root;
        }

        public static void Start(string scene) => Load(scene);

        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / FrameTime); n > 0 && !quit; n--) Frame();
        }

        /// <summary>Active scene objects, roots in creation order, each followed by its children.</summary>
        public static IEnumerable<GameObject> Hierarchy() =>
            objects.Where(g => g.transform.parent is null).ToArray().SelectMany(g => Tree(g.transform)).Select(t => t.gameObject);
        #endregion

        public static void Frame()
        {
            frame++;
            // Time is the frame count times a fixed 1/30 s, unlike Unity, where time follows the
            // real clock.
            time = frame * FrameTime;
            var messages = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var m in messages) m();

            var list = behaviours.ToArray();
            foreach (var b in list)
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in list) if (Live(b) && b.started) Send(b, "Update");
            foreach (var co in coroutines.ToArray()) co.Step();
            coroutines.RemoveAll(co => co.done);
            foreach (var b in list) if (Live(b) && b.started) Send(b, "LateUpdate");
            // Trigger messages come after LateUpdate here, unlike Unity, which sends them in its
            // physics step before Update.
            Triggers();
            tweens.RemoveAll(tween => !tween());
            var due = destroys.Where(d => d.at <= time).ToArray();
            destroys.RemoveAll(d => d.at <= time);
            foreach (var d in due) DestroyNow(d.obj);
            foreach (var op in loads.ToArray())
            {
                // Progress rises by a fixed 0.1 each frame up to 0.9, unlike Unity, where it
                // follows the real load.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.1f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    pendingScene = op.scene;
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            if (pendingScene == null) return;
            string next = pendingScene;
            pendingScene = null;
            Load(next);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.keep).ToArray()) DestroyNow(g);
            activeScene = name;
            int first = behaviours.Count;
            building = true;
            build();
            building = false;
            foreach (var b in behaviours.Skip(first).ToArray()) Awake(b);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken && !b.gameObject.isPrefab && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (var c in Tree(root.transform).SelectMany(t => t.gameObject.components).ToArray()) Awake(c);
        }

        internal static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToArray().SelectMany(Tree));

        /// <summary>Calls a message on the most derived type that declares it, private ones included; errors are logged.</summary>
        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = m;
            }
            if (m != null) Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var x = e is TargetInvocationException t ? t.InnerException : e;
                string at = x.StackTrace?.Split('\n')[0].Trim();
                Debug.LogError(x.GetType().Name + ": " + x.Message + " (" + at + ")");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            co.Advance();
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static IEnumerable<Collider> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        /// <summary>
        /// Every collider is tested as a sphere of its radius, box colliders included, unlike
        /// Unity, which uses each collider's real shape.
        /// </summary>
        internal static Collider[] Overlap(Vector3 center, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.transform.position, center) <= radius + c.radius).ToArray();

        // A trigger tells the scripts on its object of each collider that touches it, and of each that leaves.
        static void Triggers()
        {
            // Only the trigger's own object is told, the first overlap sends OnTriggerStay with no
            // OnTriggerEnter, and no Rigidbody is needed. Unity sends OnTriggerEnter first, tells
            // both objects, and needs a Rigidbody on one of them.
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in Colliders().Where(c => c.isTrigger).ToArray())
                foreach (var other in Overlap(trigger.transform.position, trigger.radius))
                    if (other.gameObject != trigger.gameObject && now.Add((trigger, other)))
                        trigger.gameObject.SendMessage("OnTriggerStay", other);
            foreach (var (trigger, other) in touching)
                if (trigger && !now.Contains((trigger, other))) trigger.gameObject.SendMessage("OnTriggerExit", other);
            touching = now;
        }

        /// <summary>Copies a prefab's tree with its serialized field values; references inside the tree point at the copies.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            var copy = CopyTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            building = was;
            copy.name = source.name + "(Clone)";
            if (parent) copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (!was) AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var from = source.transform;
            var g = new GameObject(source.name, from is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { tag = source.tag, active = source.active };
            g.transform.localPosition = from.localPosition;
            g.transform.localRotation = from.localRotation;
            g.transform.localScale = from.localScale;
            map[source] = g;
            map[from] = g.transform;
            foreach (var c in source.components) if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
            foreach (var child in from.children) CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Private fields are copied too unless marked NonSerialized, while other
                    // reference fields, such as lists, keep the new component's values. Unity's
                    // Instantiate copies only serialized fields, and serializable lists among
                    // them.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object v = f.GetValue(from);
                    if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object o && map.TryGetValue(o, out var mapped)) copy.SetValue(mapped, i);
                        f.SetValue(to, copy);
                    }
                    else if (v is Object o) f.SetValue(to, map.TryGetValue(o, out var mapped) ? mapped : o);
                    else if (v is null || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
                }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                g.transform.SetParent(null, false);
                foreach (var c in g.components) c.destroyed = true;
                objects.RemoveAll(x => ReferenceEquals(x, g));
                behaviours.RemoveAll(b => ReferenceEquals(b.owner, g));
            }
            else if (o is Component c)
            {
                c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
                behaviours.RemoveAll(b => ReferenceEquals(b, c));
            }
        }
    }

    // Pressed state of named keys or controls, seen by the frame that runs after each change.
    internal class Presses
    {
        readonly Dictionary<string, (bool down, int frame)> state = new Dictionary<string, (bool, int)>();
        internal readonly HashSet<string> inactive = new HashSet<string>();
        internal void Set(string name, bool down) => state[name] = (down, Engine.frame + 1);
        internal bool Held(string name) => Is(name, true, false);
        internal bool Changed(string name, bool down) => Is(name, down, true);
        bool Is(string name, bool down, bool thisFrame) =>
            !inactive.Contains(name) && state.TryGetValue(name, out var s) && s.down == down && (!thisFrame || s.frame == Engine.frame);
    }
}
