// Stand-in for the Unity engine's player loop (messages, coroutines, Invoke, destroys, scene loads)
// and Time: own code written from the game's callers. Host is the stand-in's own entry point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private const float Epsilon = 1e-5f;

        /// <summary>
        /// Scene objects in creation order, destroyed ones taken out.
        /// </summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        /// <summary>
        /// Above 0 while Resources builds a prefab: new objects are assets, outside the scene.
        /// </summary>
        internal static int buildingAsset;
        /// <summary>
        /// Above 0 while Instantiate builds a copy: messages wait until the copy is complete.
        /// </summary>
        internal static int suppress;
        internal static string pendingScene;
        private static bool inFrame;
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();

        private sealed class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public Object target;
            public float left;
            public int frame;
            public bool cancelled;
        }

#pragma warning disable CS0649
        private sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnTriggerEnter2D;
        }
#pragma warning restore CS0649

        /// <summary>
        /// The live root objects of the scene (DontDestroyOnLoad ones included), in creation order.
        /// </summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get { return objects.FindAll(g => (object)g.transform.parentT == null); }
        }

        /// <summary>
        /// Destroys every object (OnDisable and OnDestroy run), and clears the scene, the Resources
        /// cache, time, input, coroutines, Invoke timers and tweens; PlayerPrefs are read again from
        /// the current persistentDataPath. sceneLoaded handlers stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots)
            {
                DestroyNow(root);
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            coroutines.Clear();
            timers.Clear();
            pendingDestroys.Clear();
            pendingScene = null;
            SceneManager.activeScene = new Scene(string.Empty);
            Resources.cache.Clear();
            Time.Reset();
            Input.Reset();
            DG.Tweening.DOTween.tweens.Clear();
            Physics2D.Reset();
            PlayerPrefs.Load();
        }

        /// <summary>
        /// One frame: Time, input, Start of new behaviours, FixedUpdate, the physics step (bodies,
        /// then triggers), Update, coroutines, Invoke timers, tweens, LateUpdate, the screen-space
        /// canvases to their cameras, then the destroys and a pending scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            // The scaled step is used uncapped: Frame(2) at timeScale 1 gives deltaTime 2. Unity
            // instead caps deltaTime at Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            inFrame = true;
            try
            {
                for (int pass = 0; pass < 8 && RunStarts(); pass++)
                {
                }
                // FixedUpdate and the physics step run exactly once a frame here, on the scaled
                // deltaTime. Unity runs them on a fixed timestep, zero or more times per frame.
                Broadcast(m => m.FixedUpdate);
                Physics2D.Step(Time.deltaTime);
                Broadcast(m => m.Update);
                StepCoroutines();
                StepTimers();
                DG.Tweening.DOTween.Step(Time.deltaTime);
                Broadcast(m => m.LateUpdate);
                Canvas.FollowCameras();
            }
            finally
            {
                inFrame = false;
            }
            while (pendingDestroys.Count > 0)
            {
                Object[] due = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                SceneManager.Load(scene);
            }
        }

        internal static bool InFrame { get { return inFrame; } }

        private static bool RunStarts()
        {
            bool any = false;
            foreach (MonoBehaviour m in behaviours.ToArray())
            {
                if (m.live && !m.started && !m.destroyed)
                {
                    m.started = true;
                    any = true;
                    Send(m, MessagesOf(m).Start);
                }
            }
            return any;
        }

        private static void Broadcast(Func<Messages, MethodInfo> pick)
        {
            foreach (MonoBehaviour m in behaviours.ToArray())
            {
                MethodInfo method = pick(MessagesOf(m));
                if ((object)method != null && m.live && m.started && !m.destroyed)
                {
                    Send(m, method);
                }
            }
        }

        private static Messages MessagesOf(MonoBehaviour m)
        {
            Type type = m.GetType();
            Messages found;
            if (!messages.TryGetValue(type, out found))
            {
                found = new Messages();
                foreach (FieldInfo f in typeof(Messages).GetFields())
                {
                    Type[] args = f.Name == "OnTriggerEnter2D" ? new[] { typeof(Collider2D) } : Type.EmptyTypes;
                    f.SetValue(found, FindMethod(type, f.Name, args));
                }
                messages.Add(type, found);
            }
            return found;
        }

        private static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Exceptions from messages are written to stderr and the frame goes on, as in Unity.
        /// </summary>
        private static void Send(MonoBehaviour m, MethodInfo method, object arg = null)
        {
            if ((object)method == null)
            {
                return;
            }
            try
            {
                IEnumerator routine = method.Invoke(m, arg == null ? null : new[] { arg }) as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(m, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendTrigger(GameObject go, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if ((object)m != null && !m.destroyed)
                {
                    Send(m, MessagesOf(m).OnTriggerEnter2D, other);
                }
            }
        }

        internal static void Register(Component c)
        {
            if (c.go.isAsset)
            {
                return;
            }
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
                Refresh((MonoBehaviour)c);
            }
            else if (c is Collider2D)
            {
                colliders.Add((Collider2D)c);
            }
            else if (c is Rigidbody2D)
            {
                bodies.Add((Rigidbody2D)c);
            }
        }

        /// <summary>
        /// Brings a behaviour's messages up to date with its enabled flag and its object's activity:
        /// Awake once the object is first active, then OnEnable or OnDisable on each change.
        /// Deactivation stops its coroutines.
        /// </summary>
        internal static void Refresh(MonoBehaviour m)
        {
            if (m.destroyed || m.go.isAsset || suppress > 0)
            {
                return;
            }
            Messages msg = MessagesOf(m);
            if (!m.go.activeInHierarchy)
            {
                if (m.live)
                {
                    m.live = false;
                    Send(m, msg.OnDisable);
                }
                StopCoroutines(m, null);
                return;
            }
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, msg.Awake);
                if (m.destroyed || !m.go.activeInHierarchy)
                {
                    return;
                }
            }
            if (m.enabledValue != m.live)
            {
                m.live = m.enabledValue;
                Send(m, m.live ? msg.OnEnable : msg.OnDisable);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.isAsset || suppress > 0)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Refresh((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshTree(child.go);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (t > 0)
            {
                timers.Add(new Timer { target = obj, left = t, frame = Time.frameCount });
            }
            else if (!pendingDestroys.Contains(obj))
            {
                pendingDestroys.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is ignored silently here. Unity refuses it too, but logs an
            // error.
            if (Object.IsNull(obj) || obj is Transform)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go == null)
            {
                Component c = obj as Component;
                if ((object)c == null)
                {
                    obj.destroyed = true;
                    return;
                }
                Disable(c);
                Kill(c);
                c.go.components.Remove(c);
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Gather(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    Disable(c);
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    Kill(c);
                }
                g.destroyed = true;
                objects.Remove(g);
            }
            if ((object)go.transform.parentT != null)
            {
                go.transform.parentT.children.Remove(go.transform);
            }
        }

        private static void Gather(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Gather(child.go, tree);
            }
        }

        private static void Disable(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if ((object)m != null && m.live)
            {
                m.live = false;
                Send(m, MessagesOf(m).OnDisable);
            }
        }

        private static void Kill(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if ((object)m != null)
            {
                if (m.awoken && !m.destroyed)
                {
                    Send(m, MessagesOf(m).OnDestroy);
                }
                StopCoroutines(m, null);
                CancelTimers(m);
                behaviours.Remove(m);
            }
            else if (c is Collider2D)
            {
                colliders.Remove((Collider2D)c);
            }
            else if (c is Rigidbody2D)
            {
                bodies.Remove((Rigidbody2D)c);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much game
        /// time, a Coroutine or IEnumerator until it has finished.
        /// </summary>
        private static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.wait = 0;
            c.inner = null;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done)
            {
                return;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                // Routines waiting on this one go on in the same frame.
                foreach (Coroutine waiting in coroutines.ToArray())
                {
                    if (ReferenceEquals(waiting.inner, c) && !waiting.done && waiting.frame < Time.frameCount)
                    {
                        Advance(waiting);
                    }
                }
                return;
            }
            object yielded = c.routine.Current;
            if (yielded is WaitForSeconds)
            {
                c.wait = ((WaitForSeconds)yielded).seconds;
            }
            else if (yielded is Coroutine)
            {
                c.inner = (Coroutine)yielded;
            }
            else if (yielded is IEnumerator)
            {
                c.inner = StartCoroutine(c.owner, (IEnumerator)yielded);
            }
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.frame >= Time.frameCount)
                {
                    continue;
                }
                if ((object)c.inner != null)
                {
                    if (!c.inner.done)
                    {
                        continue;
                    }
                }
                else if (c.wait > 0)
                {
                    c.wait -= Time.deltaTime;
                    if (c.wait > Epsilon)
                    {
                        continue;
                    }
                }
                Advance(c);
            }
        }

        /// <summary>
        /// key: null for all of the owner's coroutines, else a Coroutine or the IEnumerator it was
        /// started with.
        /// </summary>
        internal static void StopCoroutines(MonoBehaviour owner, object key)
        {
            for (int i = coroutines.Count - 1; i >= 0; i--)
            {
                Coroutine c = coroutines[i];
                if (ReferenceEquals(c.owner, owner) && (key == null || ReferenceEquals(key, c) || ReferenceEquals(key, c.routine)))
                {
                    c.done = true;
                    coroutines.RemoveAt(i);
                }
            }
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float time)
        {
            timers.Add(new Timer { owner = owner, method = method, left = time, frame = Time.frameCount });
        }

        private static void CancelTimers(MonoBehaviour owner)
        {
            foreach (Timer t in timers)
            {
                if (ReferenceEquals(t.owner, owner))
                {
                    t.cancelled = true;
                }
            }
            timers.RemoveAll(t => t.cancelled);
        }

        private static void StepTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.cancelled || t.frame >= Time.frameCount)
                {
                    continue;
                }
                t.left -= Time.deltaTime;
                if (t.left > Epsilon)
                {
                    continue;
                }
                timers.Remove(t);
                if ((object)t.owner == null)
                {
                    Destroy(t.target, 0);
                }
                else if (!t.owner.destroyed)
                {
                    // If the Invoke method name is not found, FindMethod gives null and Send
                    // returns without a word. Unity logs an error that the method couldn't be
                    // called.
                    Send(t.owner, FindMethod(t.owner.GetType(), t.method, Type.EmptyTypes));
                }
            }
        }
    }

    public class YieldInstruction { }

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
        internal IEnumerator routine;
        internal bool done;
        internal float wait;
        internal Coroutine inner;
        internal int frame;

        internal Coroutine() { }
    }

    public static class Time
    {
        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Game time: the sum of deltaTime.
        /// </summary>
        public static float time { get; internal set; }

        /// <summary>
        /// Any value is taken here, negative ones included. Unity rejects a time scale outside 0 to
        /// 100 with an error.
        /// </summary>
        public static float timeScale { get; set; } = 1;

        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            deltaTime = 0;
            time = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }
}
