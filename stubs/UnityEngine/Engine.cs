// Stand-in for Unity's player loop, coroutines and scene loading. Unity has no Engine class: its
// Frame/Run methods are the stand-in's own way for the Start example and the tests to run frames,
// and SceneLoading lets them put a scene's objects in as the (unwritten) scene asset would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        internal static readonly List<ClipPlayer> playing = new List<ClipPlayer>();
        internal static string ActiveScene = "";

        /// <summary>Raised with a scene's name once it is loaded, before its objects wake.</summary>
        public static event Action<string> SceneLoading;
        public static int frameCount { get; private set; }

        /// <summary>True while a coroutine, scene load, animation or delayed destroy is still pending.</summary>
        public static bool Busy { get { return coroutines.Count > 0 || sceneLoads.Count > 0 || playing.Count > 0 || destroyQueue.Count > 0; } }

        /// <summary>Runs frames until done() or maxFrames; returns the frames run.</summary>
        public static int Run(Func<bool> done, int maxFrames)
        {
            int n = 0;
            while (n < maxFrames && !done()) { Frame(); n++; }
            return n;
        }

        /// <summary>Runs frames until the given game seconds have passed.</summary>
        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            Run(() => Time.time >= end, int.MaxValue);
        }

        /// <summary>Destroys every object and forgets all pending work and SceneLoading handlers: a fresh player.</summary>
        public static void Reset()
        {
            SceneLoading = null;
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); sceneLoads.Clear(); playing.Clear();
            ActiveScene = "";
        }

        public static void Frame()
        {
            frameCount++;
            // Game time moves by a fixed 1/60 second each frame, so a second of game time takes
            // about 60 frames; Unity's time follows the real clock.
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours()) if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Call(b, "Update");
            Input.EndFrame();
            StepCoroutines(false);
            foreach (ClipPlayer a in playing.ToArray()) a.Advance();
            foreach (AsyncOperation op in sceneLoads.ToArray()) op.Step();
            StepCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.Key <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Value); }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken)).ToList();
        }

        // ---- messages
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static void Call(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            string key = c.GetType().FullName + "." + message + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Send(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray()) if (!c.destroyed) Call(c, message);
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
            if (!b.destroyed && b.enabled) Call(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                if (t.gameObject != go && !t.gameObject.activeSelf) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    if (active) { if (!b.awoken) Awaken(b); else if (b.enabled) Call(b, "OnEnable"); }
                    else { if (b.enabled) Call(b, "OnDisable"); StopCoroutines(b); }
                }
            }
        }

        // ---- destroy
        internal static void DestroyLater(Object obj, float t) { destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Destroying a Transform here destroys its whole GameObject, children included;
                // Unity refuses to destroy a Transform and logs an error instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                c.destroyed = true;
                // A destroyed behaviour gets OnDestroy with no OnDisable before it, both here and
                // for each behaviour of a destroyed object below; Unity sends OnDisable first to
                // an enabled behaviour on an active object.
                if (c is MonoBehaviour b && b.awoken) { StopCoroutines(b); Call(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components.ToArray())
            {
                c.destroyed = true;
                if (c is MonoBehaviour b && b.awoken) { StopCoroutines(b); Call(b, "OnDestroy"); }
            }
            if (go.transform.parent_ != null) go.transform.parent_.children.Remove(go.transform);
            objects.Remove(go);
        }

        // ---- scenes
        internal static void QueueLoad(AsyncOperation op) { sceneLoads.Add(op); }

        internal static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent_ == null && g.scene != DontDestroyScene).ToArray())
                DestroyNow(go);
            ActiveScene = name;
            SceneLoading?.Invoke(name);
            foreach (GameObject go in objects.Where(g => g.scene == name && g.activeInHierarchy).ToArray())
                foreach (Component c in go.components.ToArray()) if (!c.destroyed) Awaken(c);
        }

        internal static void Finished(AsyncOperation op) { sceneLoads.Remove(op); }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner)) co.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                object w = co.waitingOn;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w == null ? co.frame < frameCount
                    : w is WaitForEndOfFrame ? false
                    : w is WaitForSeconds s ? Time.time >= s.end
                    : w is CustomYieldInstruction c ? !c.keepWaiting
                    : w is Coroutine n ? n.done
                    : w is AsyncOperation a ? a.isDone
                    : co.frame < frameCount;
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is WaitForSeconds s) s.end = Time.time + s.seconds;
                co.waitingOn = current;
                co.frame = frameCount;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal int frame;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float end;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        Action<AsyncOperation> _completed;
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else _completed += value; }
            remove { _completed -= value; }
        }

        // Loading ends in one frame at 0.9; the scene comes in on a later frame once activation is allowed.
        internal void Step()
        {
            if (progress < 0.9f) { progress = 0.9f; return; }
            if (!allowSceneActivation) return;
            Engine.Finished(this);
            Engine.LoadScene(sceneName);
            progress = 1f;
            isDone = true;
            try { _completed?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Any scene name is queued, since the stub has no build list; Unity logs an error and
        /// loads nothing for a scene that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.QueueLoad(new AsyncOperation { sceneName = sceneName, progress = 0.9f }); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.QueueLoad(op);
            return op;
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}
