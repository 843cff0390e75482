// Stand-in for the Unity engine: the player loop (frames over simulated time, lifecycle messages), Time and Input.
// FrameDriver is the one type that is not Unity's: the host and the tests run frames with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// No frame runs on its own. Time, Start, Update, Invokes and coroutines move only when the
    /// host or a test calls Step or Run, whereas Unity's player loop runs frames continuously in
    /// real time.
    /// </summary>
    public static class FrameDriver
    {
        public static float frameTime = 0.1f;

        // One frame: Time advances by deltaTime, then pending Start()s, Update()s, due Invokes, coroutines.
        public static void Step(float deltaTime)
        {
            SceneState.Step(deltaTime);
        }

        // Frames of frameTime (the last one shorter if needed) until `seconds` of simulated time have passed.
        public static void Run(float seconds)
        {
            double end = Time.now + seconds;
            while (Time.now < end - 1e-6)
            {
                Step((float)Math.Min(frameTime, end - Time.now));
            }
        }

        public static void Focus(bool hasFocus)
        {
            SceneState.Broadcast("OnApplicationFocus", hasFocus);
        }

        public static void Quit()
        {
            SceneState.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Destroys every object (OnDisable/OnDestroy run), empties the scene, clears Time, Input, the loaded assets,
        // the PlayerPrefs read so far and AudioListener; Application settings stay as set.
        public static void Reset()
        {
            // Again while OnDestroy calls made new objects (a singleton looked up while quitting).
            for (int pass = 0; pass < 10 && SceneState.objects.Count > 0; pass++)
            {
                foreach (GameObject go in SceneState.objects.ToArray())
                {
                    if (go.transform.parent == null)
                    {
                        Object.Destroy(go);
                    }
                }
            }
            SceneState.objects.Clear();
            SceneState.behaviours.Clear();
            SceneState.coroutines.Clear();
            SceneState.invokes.Clear();
            Time.now = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.backPending = false;
            Input.backDown = false;
            Resources.Clear();
            AudioListener.volume = 1;
            AudioListener.pause = false;
            PlayerPrefs.Unload();
        }

        // Input.GetKeyDown(KeyCode.Escape) is true during the next frame only.
        public static void PressBack()
        {
            Input.backPending = true;
        }
    }

    /// <summary>
    /// Time.time counts simulated seconds and moves only in Step. Unity's Time.timeScale,
    /// unscaledTime and realtimeSinceStartup are absent, and frameCount is internal here while
    /// Unity's is public.
    /// </summary>
    public static class Time
    {
        internal static double now;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime { get; internal set; }

        internal static int frameCount;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static bool backPending;
        internal static bool backDown;

        /// <summary>
        /// Escape, set through FrameDriver.PressBack, is the only key that can read true. Unity's
        /// other Input queries, such as GetKey, GetKeyUp, axes and touches, are absent.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && backDown;
        }
    }

    // The scene and the player loop behind FrameDriver and the object model.
    internal static class SceneState
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal MethodInfo method;
            internal double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// A frame sends only Start and Update. FixedUpdate and LateUpdate, which Unity also calls
        /// every frame, are never sent.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            Time.now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            Input.backDown = Input.backPending;
            Input.backPending = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update");
                }
            }
            foreach (Invocation inv in invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ToArray())
            {
                if (invokes.Remove(inv) && !Object.IsNull(inv.owner))
                {
                    Call(inv.owner, inv.method, new object[0]);
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                bool ready = co.waitFor != null ? co.waitFor.done
                    : co.resumeFrame > 0 ? Time.frameCount >= co.resumeFrame
                    : Time.now + 1e-6 >= co.resumeTime;
                if (ready)
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
            Input.backDown = false;
        }

        // Runs a coroutine until its next yield; the yielded value says when it goes on.
        internal static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    co.done = true;
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        // Finished: coroutines waiting for it go on in this frame.
                        co.done = true;
                        foreach (Coroutine waiter in coroutines.Where(w => w.waitFor == co && !w.done).ToArray())
                        {
                            Advance(waiter);
                        }
                    }
                    continue;
                }
                object yielded = top.Current;
                co.waitFor = null;
                co.resumeFrame = 0;
                co.resumeTime = 0;
                if (yielded is IEnumerator inner)
                {
                    co.stack.Push(inner);
                }
                else if (yielded is Coroutine other)
                {
                    if (!other.done)
                    {
                        co.waitFor = other;
                        return;
                    }
                }
                else if (yielded is WaitForSeconds wait)
                {
                    // With no time scale, the wait is plain simulated seconds, whereas Unity's
                    // WaitForSeconds runs on scaled time.
                    co.resumeTime = Time.now + wait.seconds;
                    return;
                }
                else
                {
                    // Any other yielded value, null or not, resumes the coroutine in the next
                    // frame. Unity treats some of these differently: after WaitForEndOfFrame it
                    // resumes at the end of the same frame, and after WaitForFixedUpdate at the
                    // next physics step.
                    co.resumeFrame = Time.frameCount + 1;
                    return;
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == b)
                {
                    co.done = true;
                }
            }
        }

        // Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object's active state and enabled flag.
        internal static void Sync(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (b.destroyed || b.destroying || go.isAsset)
            {
                return;
            }
            if (!b.awoken && go.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool on = b.awoken && !b.destroyed && !b.destroying && go.activeInHierarchy && b.enabled;
            if (on && !b.onEnableCalled)
            {
                b.onEnableCalled = true;
                Send(b, "OnEnable");
            }
            else if (!on && b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Send(b, "OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                StopCoroutines(b);
            }
        }

        // Sync for every behaviour of an object and its children (after SetActive, SetParent, Instantiate).
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Sync(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>
        /// The whole tree goes within this call: OnDisable for every object first, then OnDestroy
        /// for every awoken behaviour, then each component is marked destroyed and taken from the
        /// scene. Unity's Object.Destroy waits until the end of the current frame before it
        /// destroys.
        /// </summary>
        internal static void DestroyGameObject(GameObject root)
        {
            var all = new List<GameObject>();
            CollectTree(root, all);
            foreach (GameObject go in all)
            {
                go.destroying = true;
                foreach (Component c in go.components)
                {
                    c.destroying = true;
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        Disable(b);
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.awoken)
                    {
                        Send(b, "OnDestroy");
                    }
                }
            }
            Transform.Link(root.transform, null);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components)
                {
                    Forget(c);
                }
                go.destroyed = true;
                objects.Remove(go);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            c.destroying = true;
            if (c is MonoBehaviour b)
            {
                Disable(b);
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            c.gameObject.components.Remove(c);
            Forget(c);
        }

        private static void Disable(MonoBehaviour b)
        {
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                StopCoroutines(b);
                invokes.RemoveAll(i => i.owner == b);
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectTree(child.gameObject, all);
            }
        }

        // OnApplicationFocus / OnApplicationQuit to the awake behaviours of active objects.
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, message, args);
                }
            }
        }

        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            return m == null ? null : Call(b, m, args);
        }

        // Calls an engine-made call; an exception is logged and the frame goes on, as in Unity.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return null;
            }
        }

        // A method of the behaviour's own classes (any visibility) by name and parameter count, cached per type.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition);
            }
            methods[key] = found;
            return found;
        }
    }
}
