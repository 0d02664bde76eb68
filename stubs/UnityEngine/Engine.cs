// Stand-in for the Unity player loop, the native part of the engine: the scene's object list, the
// life cycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Invoke, Instantiate,
// Destroy, scene loading and frame time. The console host drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame: the host runs 35 frames a second.</summary>
        public const float FrameTime = 1f / 35f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<double, Action>> scheduled = new List<KeyValuePair<double, Action>>();
        static readonly List<KeyValuePair<double, Object>> destroyQueue = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static bool building;

        /// <summary>Frames run so far, and the game time they add up to.</summary>
        public static int FrameCount { get; private set; }
        /// <summary>
        /// Time grows by exactly FrameTime each frame, where Unity's follows the real clock, so a
        /// one-second wait always takes 35 frames: started at frame 10 (about 0.286 s), it resumes
        /// at frame 45.
        /// </summary>
        public static double Time { get { return FrameCount * (double)FrameTime; } }

        /// <summary>Exceptions the game's code threw; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>What the game asked of the device or the outside world: URLs, notifications, shares, store calls.</summary>
        public static event Action<string> Reported;

        /// <summary>An animator was triggered: the scene's clips show or hide what they animate.</summary>
        public static event Action<Animator, string> Animated;

        internal static void Animate(Animator animator, string trigger)
        {
            if (Animated != null) Animated(animator, trigger);
        }

        /// <summary>Set when the game called Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static void Report(string message)
        {
            if (Reported != null) Reported(message);
        }

        /// <summary>Clears the player loop for a new launch of the app.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots)
                foreach (GameObject go in Subtree(root))
                {
                    go.destroyed = true;
                    foreach (Component c in go.components) c.destroyed = true;
                }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            scheduled.Clear();
            destroyQueue.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            FrameCount = 0;
            Errors.Clear();
            Reported = null;
            Animated = null;
            QuitRequested = false;
            Input.EndFrame();
            DG.Tweening.DOTween.KillAll();
            Purchasing.Store.paidPurchases = 0;
        }

        /// <summary>Makes Random repeatable.</summary>
        public static void Seed(int seed) { Random.source = new System.Random(seed); }

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        /// <summary>Makes a prefab: an object kept outside the scene, used by Instantiate and Spawn.</summary>
        public static GameObject CreateAsset(string name) { return new GameObject(name, true); }

        /// <summary>Unloads the scene (except objects kept by DontDestroyOnLoad) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.keepOnLoad) DestroyNow(root);
            building = true;
            try { sceneBuilders[name](); }
            finally { building = false; }
            foreach (GameObject root in roots.ToArray())
                if (root.activeSelf) Activate(root);
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Calls OnApplicationPause on every active script, as the device does when the app leaves or returns.</summary>
        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours()) CallMagic(mb, "OnApplicationPause", pause);
        }

        /// <summary>Runs one frame: Start for new scripts, physics contacts, Update, callbacks, coroutines, then end-of-frame work.</summary>
        public static void Frame()
        {
            FrameCount++;
            StartPass();
            // Physics is stepped once a frame here, before Update; Unity steps it on a fixed
            // timestep, which may run several times or not at all in one frame.
            Physics2D.Step();
            // Update reaches scripts depth first in hierarchy order here; Unity sets no order
            // between scripts unless a script execution order is given.
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.started && mb.enabledFlag && !mb.destroyed && mb.gameObjectRef.activeInHierarchy) CallMagic(mb, "Update");
            RunScheduled();
            RunInvokes();
            RunCoroutines();
            EndOfFrame();
            Input.EndFrame();
        }

        static void StartPass()
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (!mb.started && mb.enabledFlag)
                {
                    mb.started = true;
                    CallMagic(mb, "Start");
                }
        }

        static void RunScheduled()
        {
            foreach (var entry in scheduled.ToArray())
            {
                if (entry.Key > Time + 1e-9) continue;
                scheduled.Remove(entry);
                try { entry.Value(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Runs an action after the given game time, at the earliest on the next frame (for stand-in callbacks).</summary>
        internal static void Schedule(float delay, Action action)
        {
            scheduled.Add(new KeyValuePair<double, Action>(Math.Max(Time + delay, Time + FrameTime), action));
        }

        static void EndOfFrame()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Key > Time + 1e-9) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.Value);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                // The new scene's scripts start before it is first seen.
                StartPass();
            }
        }

        // ---- the scene's objects

        internal static void AddRoot(GameObject go) { if (!go.assetRoot && !roots.Contains(go)) roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static List<GameObject> Roots() { return new List<GameObject>(roots); }

        /// <summary>Every object of the scene, depth first in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Subtree(root)) yield return go;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Subtree(child.gameObjectRef)) yield return g;
        }

        internal static IEnumerable<Component> SceneComponents(Type type, bool activeOnly)
        {
            foreach (GameObject go in AllSceneObjects())
            {
                if (activeOnly && !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        /// <summary>The scene's scripts of a type, active ones only, in hierarchy order.</summary>
        public static IEnumerable<T> Find<T>() where T : Component
        {
            foreach (Component c in SceneComponents(typeof(T), true)) yield return (T)c;
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) CollectActive(root, list);
            return list;
        }

        static void CollectActive(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) list.Add(mb);
            foreach (Transform child in go.transform.children.ToArray()) CollectActive(child.gameObjectRef, list);
        }

        /// <summary>The components of an object, for the host, which names their types at run time.</summary>
        public static IEnumerable<Component> Components(GameObject go) { return go.components.ToArray(); }

        public static Component GetComponent(GameObject go, Type type)
        {
            foreach (Component c in go.components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && !building && go.activeInHierarchy) Wake(mb);
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMagic(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.destroyed) CallMagic(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObjectRef.activeSelf) Activate(child.gameObjectRef);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    StopCoroutines(mb, x => true);
                    if (mb.enabledFlag) CallMagic(mb, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObjectRef.activeSelf) Deactivate(child.gameObjectRef);
        }

        /// <summary>
        /// Prefabs made by CreateAsset are destroyed here like scene objects; Unity refuses to
        /// destroy an asset and logs an error instead.
        /// </summary>
        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroyQueue.Add(new KeyValuePair<double, Object>(Time + delay, obj));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                foreach (GameObject g in new List<GameObject>(Subtree(go)))
                {
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour mb) Forget(mb, wasActive && g.activeInHierarchy);
                }
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                else roots.Remove(go);
                foreach (GameObject g in new List<GameObject>(Subtree(go)))
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Component comp)
            {
                // Any component is removed here, a Transform too; Unity refuses to destroy a
                // Transform and logs an error.
                if (comp is MonoBehaviour mb) Forget(mb, comp.gameObjectRef.activeInHierarchy);
                comp.gameObjectRef.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Forget(MonoBehaviour mb, bool active)
        {
            if (mb.destroyed) return;
            StopCoroutines(mb, x => true);
            invokes.RemoveAll(i => i.owner == (object)mb);
            if (active && mb.awoken && mb.enabledFlag) CallMagic(mb, "OnDisable");
            if (mb.awoken) CallMagic(mb, "OnDestroy");
        }

        // ---- Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObjectRef;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Repoint(c, map);
            copy.assetRoot = false;
            if (parent != null) { copy.transform.parentRef = parent; parent.children.Add(copy.transform); }
            else roots.Add(copy);
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            RectTransform t = (RectTransform)go.transform;
            Transform st = source.transform;
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.rotation = st.rotation;
            if (st is RectTransform srt) t.offsetMin = srt.offsetMin;
            map[st] = t;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)source.components[i].ShallowCopy();
                c.gameObjectRef = go;
                c.destroyed = false;
                c.OnCloned();
                go.components.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CloneTree(child.gameObjectRef, map);
                cc.assetRoot = false;
                cc.transform.parentRef = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value == null) continue;
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                    else if (value is Delegate)
                    {
                        f.SetValue(c, null);
                    }
                    else if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && f.FieldType.IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        // ---- magic methods, coroutines and Invoke

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        internal static void CallMagic(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            object result = null;
            // A magic method that returns IEnumerator becomes a coroutine here whatever its name,
            // Update included; Unity accepts that only for some messages, such as Start, and
            // reports an error for Update.
            try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            // A magic method written as a coroutine runs as one, as in Unity.
            if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObjectRef.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && match(co)) { co.done = true; coroutines.Remove(co); }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.resumeFrame > FrameCount || co.resumeAt > Time + 1e-9) continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; co.stack.Clear(); break; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                object current = top.Current;
                if (current is WaitForSeconds w) { co.resumeAt = Time + w.seconds; co.resumeFrame = FrameCount + 1; return; }
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is Coroutine other) { co.waitFor = other; co.resumeFrame = FrameCount + 1; return; }
                co.resumeAt = 0;
                co.resumeFrame = FrameCount + 1;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, due = Time + time, rate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || entry.due > Time + 1e-9) continue;
                if (entry.rate > 0) entry.due += entry.rate;
                else invokes.Remove(entry);
                MethodInfo m = FindMethod(entry.owner.GetType(), entry.methodName);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + entry.methodName + " couldn't be called."); continue; }
                try { m.Invoke(entry.owner, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float rate;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
