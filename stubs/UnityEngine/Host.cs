// Stand-in for the Unity player loop: lifecycle, frames with simulated time, coroutines, Invoke,
// Instantiate/Destroy, scenes by build index, Resources, tags and input. The player (player/) and
// the tests drive it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances simulated time by exactly this amount, so one second is 32 frames,
        /// while Unity's frame time follows the real clock.
        /// </summary>
        public const float FrameSeconds = 1f / 32f;
        public static int Frame { get; private set; }
        public static double Now { get { return Frame * (double)FrameSeconds; } }
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Lines = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Delayed> invokes = new List<Delayed>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly FrameScheduler scheduler = new FrameScheduler();
        static int building;
        static int pendingScene = -1;
        static AsyncOperation pendingLoad;

        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public double resumeAt; public int frame; public bool atEnd; }
        class Delayed { public MonoBehaviour owner; public string method; public double due; }

        // ---- setup, used by the player and the tests ----

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        /// <summary>Builds prefab assets: objects made inside are outside every scene.</summary>
        public static T Asset<T>(Func<T> build) where T : Object
        {
            building++;
            try { T asset = build(); Root(GameObjectOf(asset)).isAsset = true; return asset; }
            finally { building--; }
        }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>A new run of the game in this process, as Unity's domain reload: clears the engine and stand-ins and the game's static fields.</summary>
        public static void Reset(params Assembly[] gameAssemblies)
        {
            Frame = 0;
            objects.Clear(); awake.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); resources.Clear(); scenes.Clear();
            keysDown.Clear(); keysQueued.Clear(); Lines.Clear(); Exceptions.Clear();
            pendingScene = -1; pendingLoad = null; building = 0;
            Application.quitRequested = false;
            EventSystem.current = null;
            PlayerPrefs.Load();
            LeanTween.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Firebase.RemoteConfig.FirebaseRemoteConfig.Reset();
            Firebase.Messaging.FirebaseMessaging.Reset();
            // Unlike a Unity domain reload, static field initializers do not run again: each
            // non-const, non-readonly static is set to zero or null (a static int initialised to 5
            // becomes 0), and static readonly fields keep their old objects and contents.
            foreach (Assembly assembly in gameAssemblies)
                foreach (Type type in assembly.GetTypes())
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
                            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        // ---- driving ----

        public static void LoadScene(int buildIndex) { Run(() => DoLoad(buildIndex)); }

        public static void RunFrame() { Run(FrameBody); }

        public static void RunSeconds(double seconds)
        {
            // Rounded to whole frames: 0.5 s is 16 frames, and 0.01 s rounds to 0, so no frame
            // runs.
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !Application.quitRequested; i++) RunFrame();
        }

        public static void PressKey(KeyCode key) { keysQueued.Add(key); }

        /// <summary>
        /// A tap reaches the button only when it is active, interactable and input is enabled, and
        /// no layer drawn above it (a later child of its canvas that holds an active button) covers it.
        /// Returns why it did not, or null.
        /// </summary>
        public static string Tap(Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.interactable) return "inactive or not interactable";
            if (EventSystem.current == null || !EventSystem.current.enabled) return "input is blocked";
            Transform layer = button.transform;
            while (layer.parent != null && layer.parent.parent != null) layer = layer.parent;
            if (layer.parent != null)
                foreach (Transform above in layer.parent.children.Skip(layer.parent.children.IndexOf(layer) + 1))
                    if (Tree(above.gameObject).Any(g => g.activeInHierarchy && g.GetComponent<Button>() != null)) return "covered by " + above.name;
            // Covering only checks whether a later sibling layer holds an active button, with no
            // positions or sizes, while Unity's event system raycasts against what lies under the
            // pointer.
            Run(() => Guard(button.onClick.Invoke));
            return null;
        }

        public static void TypeText(InputField field, string text) { Run(() => field.text = text); }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/', 2);
            GameObject fallback = null;
            foreach (GameObject g in objects.ToList())
            {
                // Unlike Unity's GameObject.Find, an inactive match is returned when no active one
                // exists, and objects under an asset root are skipped.
                if (g.name != parts[0] || !IsLive(g)) continue;
                Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                if (t == null) continue;
                if (t.gameObject.activeInHierarchy) return t.gameObject;
                if (fallback == null) fallback = t.gameObject;
            }
            return fallback;
        }

        public static IEnumerable<GameObject> Roots() { return objects.Where(g => g.transform.parent == null && IsLive(g)).ToList(); }

        public static void Print(string line) { Lines.Add(line); Output?.Invoke(line); }

        // ---- engine internals ----

        static void Run(Action action)
        {
            Task task = new Task(action);
            task.RunSynchronously(scheduler);
            if (task.Exception != null) ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
        }

        static void FrameBody()
        {
            Frame++;
            keysDown.Clear(); keysDown.UnionWith(keysQueued); keysQueued.Clear();
            for (int i = 0; i < awake.Count; i++)
            {
                MonoBehaviour b = awake[i];
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            }
            // Only Start, Update and the end-of-frame steps run here; FixedUpdate and LateUpdate,
            // which Unity calls in its frames, are never called.
            foreach (MonoBehaviour b in awake.ToList()) if (b.started && Runs(b)) Call(b, "Update");
            Resume(false);
            foreach (Delayed d in invokes.ToList())
            {
                if (Now + 1e-9 < d.due) continue;
                invokes.Remove(d);
                if (!d.owner.destroyed) Call(d.owner, d.method);
            }
            Guard(() => LeanTween.Tick(FrameSeconds));
            scheduler.Pump();
            Resume(true);
            DestroyQueued();
            // An async load asked for during this frame finishes at its end, so a coroutine
            // yielding the operation resumes the next frame, while in Unity the load may span
            // several frames.
            if (pendingScene >= 0)
            {
                int index = pendingScene; pendingScene = -1;
                DoLoad(index);
                pendingLoad.isDone = true;
            }
            objects.RemoveAll(g => g.destroyed);
            awake.RemoveAll(b => b.destroyed);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            pendingScene = buildIndex;
            pendingLoad = new AsyncOperation();
            return pendingLoad;
        }

        static void DoLoad(int buildIndex)
        {
            foreach (GameObject root in Roots()) if (!root.persistent) DestroyNow(root);
            int before = objects.Count;
            building++;
            try { scenes[buildIndex](); }
            finally { building--; }
            foreach (GameObject root in objects.Skip(before).Where(g => g.transform.parent == null && IsLive(g)).ToList()) WakeTree(root);
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        internal static GameObject Root(GameObject g)
        {
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            return g;
        }

        static bool IsLive(GameObject g) { return !g.destroyed && !Root(g).isAsset; }

        static List<GameObject> Tree(GameObject g)
        {
            List<GameObject> list = new List<GameObject> { g };
            foreach (Transform child in g.transform.children.ToList()) list.AddRange(Tree(child.gameObject));
            return list;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g) { return g.components.OfType<MonoBehaviour>().ToList(); }

        internal static Component Attach(GameObject g, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = g;
            g.components.Add(c);
            return c;
        }

        internal static void ComponentAdded(Component c)
        {
            if (building == 0 && c is MonoBehaviour b && IsLive(c.gameObject) && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void WakeTree(GameObject root)
        {
            foreach (GameObject g in Tree(root))
                if (g.activeInHierarchy) foreach (MonoBehaviour b in Behaviours(g)) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                awake.Add(b);
                Call(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable"); }
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (building > 0 || !IsLive(g)) return;
            if (g.activeInHierarchy) { WakeTree(g); return; }
            foreach (GameObject child in Tree(g))
                foreach (MonoBehaviour b in Behaviours(child))
                {
                    routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                    if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
                }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.onEnableCalled) { b.onEnableCalled = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        internal static void Call(Object target, string name)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return;
            // The method's return value is dropped, so a Start or other message declared as an
            // IEnumerator never runs its body, whereas Unity starts such a message as a coroutine.
            Guard(() => m.Invoke(target, null));
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            string where = (e.StackTrace ?? "").Split((char)10).FirstOrDefault()?.Trim();
            Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Print("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); routines.Remove(r); return; }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count > 0) continue;
                    routines.Remove(r);
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = y; r.frame = Frame; r.atEnd = resumingAtEnd;
                if (y is WaitForSeconds w) r.resumeAt = Now + w.seconds;
                return;
            }
        }

        static bool resumingAtEnd;

        static void Resume(bool endOfFrame)
        {
            resumingAtEnd = endOfFrame;
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed) { routines.Remove(r); continue; }
                // A yielded Coroutine, like any other value not handled below, resumes on the next
                // frame as yield null does, while Unity waits for a yielded Coroutine to finish.
                bool ready;
                if (r.wait is WaitForEndOfFrame) ready = endOfFrame && (r.frame < Frame || !r.atEnd);
                else if (endOfFrame || r.frame >= Frame) ready = false;
                else if (r.wait is WaitForSeconds) ready = Now + 1e-9 >= r.resumeAt;
                else if (r.wait is AsyncOperation op) ready = op.isDone;
                else ready = true;
                if (ready) Step(r);
            }
            resumingAtEnd = false;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Delayed { owner = owner, method = method, due = Now + delay });
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject source = GameObjectOf(original), clone;
            building++;
            try
            {
                clone = CloneTree(source, null, map, pairs);
                clone.name = source.name + "(Clone)";
                foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            }
            finally { building--; }
            if (building == 0) WakeTree(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, activeField = source.activeField };
            Transform s = source.transform, t = g.transform;
            t.localPosition = s.localPosition; t.localScale = s.localScale; t.eulerAngles = s.eulerAngles; t.localRotation = s.localRotation;
            if (parent != null) { t.parentField = parent; parent.children.Add(t); }
            map[source] = g; map[s] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = Attach(g, c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in s.children) CloneTree(child.gameObject, t, map, pairs);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static bool Serialized(Type t)
        {
            // Unlike Unity's serializer, fields holding plain classes marked [Serializable] are
            // not copied, so a clone keeps the instance its own initializer made, while every
            // struct is copied whether serializable or not.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEvent).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serialized(t.GetElementType());
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case UnityEvent e: return e.Clone(map);
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    IList result = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) result.Add(Remap(item, map));
                    return result;
                default: return value;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            destroyQueue.Add(obj);
        }

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> due = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in due)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g) DestroyNow(g);
                    else if (o is Component c)
                    {
                        if (c is MonoBehaviour b) Finish(b);
                        c.gameObject.components.Remove(c);
                        c.destroyed = true;
                    }
                }
            }
        }

        static void Finish(MonoBehaviour b)
        {
            if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
            if (b.awoken) Call(b, "OnDestroy");
            routines.RemoveAll(r => ReferenceEquals(r.owner, b));
            invokes.RemoveAll(d => ReferenceEquals(d.owner, b));
        }

        static void DestroyNow(GameObject g)
        {
            List<GameObject> tree = Tree(g);
            foreach (GameObject child in tree) foreach (MonoBehaviour b in Behaviours(child)) Finish(b);
            if (g.transform.parentField != null) g.transform.parentField.children.RemoveAll(t => ReferenceEquals(t, g.transform));
            g.transform.parentField = null;
            foreach (GameObject child in tree)
            {
                child.destroyed = true;
                foreach (Component c in child.components) c.destroyed = true;
            }
        }

        internal static GameObject FindWithTag(string tag)
        {
            return objects.FirstOrDefault(g => g.tag == tag && IsLive(g) && g.activeInHierarchy);
        }

        /// <summary>Runs Task continuations (ContinueWith) on the frame loop, between frames' updates.</summary>
        sealed class FrameScheduler : TaskScheduler
        {
            readonly List<Task> queue = new List<Task>();
            protected override void QueueTask(Task task) { lock (queue) queue.Add(task); }
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) { return !taskWasPreviouslyQueued && TryExecuteTask(task); }
            protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }

            internal void Pump()
            {
                Task[] due;
                lock (queue) { due = queue.ToArray(); queue.Clear(); }
                foreach (Task task in due)
                {
                    TryExecuteTask(task);
                    if (task.Exception != null) Report(task.Exception.InnerException);
                }
            }
        }
    }
}
