// Stand-in for the Unity player loop: runs frames on simulated time (Start, Update, coroutines, Invoke, LateUpdate,
// end-of-frame destroys), waits for web requests between frames, runs `async` continuations on the frame loop, and
// lets the start (example/) and the tests look at the screen (Show) and touch it (Tap, Type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Raised once a frame after Updates and coroutines (DOTween, Lean.Pool stand-ins).</summary>
        public static event Action OnFrame;
        /// <summary>Raised by Reset so stand-ins clear their own state.</summary>
        public static event Action OnReset;
        /// <summary>Every exception the game's code threw inside a message, coroutine or callback.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<(Task work, Action done)> tracked = new List<(Task, Action)>();
        static FrameContext context = new FrameContext();

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            WaitTracked();
            SceneManagement.SceneManager.Process();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            // Advances by the simulated step, not by wall-clock time as in Unity, so real and game
            // time stay equal.
            Time.realtimeSinceStartup += Time.deltaTime;
            var live = Behaviours();
            foreach (var mb in live)
                if (!mb.started && Alive(mb))
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            foreach (var mb in live) if (mb.started && Alive(mb)) Messages.Send(mb, "Update");
            StepCoroutines();
            RunInvokes();
            foreach (var mb in live) if (mb.started && Alive(mb)) Messages.Send(mb, "LateUpdate");
            // Tweens and delayed despawns advance here, after LateUpdate, whereas DOTween's
            // default update and Lean Pool's delayed despawns run during Update.
            Call(() => { OnFrame?.Invoke(); return null; }, "OnFrame");
            context.Drain();
            RunDestroys();
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < n; i++) Frame();
        }

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in GameObject.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
            return list;
        }

        /// <summary>Runs the game's code; an exception is logged and kept in Errors, and the game goes on.</summary>
        internal static object Call(Func<object> f, string where)
        {
            try { return f(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Debug.LogError(where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                return null;
            }
        }

        // ---- what the start's scenes are made of ----
        /// <summary>A blank object (a scene object, or part of a prefab when its parent is one): it answers lookups,
        /// and the null serialized fields of its components get blanks.</summary>
        public static GameObject Blank(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name, parent != null && parent.gameObject.isAsset) { isBlank = true };
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>A blank prefab: an asset outside the scene, for Instantiate.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name, true) { isBlank = true };
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        // ---- pause / focus, as the phone sends them ----
        public static void Pause() => Broadcast(false);
        public static void Resume() => Broadcast(true);
        static void Broadcast(bool on)
        {
            foreach (var mb in Behaviours()) if (Alive(mb)) Messages.Send(mb, "OnApplicationPause", !on);
            foreach (var mb in Behaviours()) if (Alive(mb)) Messages.Send(mb, "OnApplicationFocus", on);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var c = new Coroutine(owner, routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c, IEnumerator e)
        {
            foreach (var co in owner.coroutines.ToArray())
                if (co == c || (e != null && co.root == e)) co.Stop();
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in owner.coroutines.ToArray()) co.Stop();
        }

        internal static void Forget(Coroutine c)
        {
            coroutines.Remove(c);
            c.owner.coroutines.Remove(c);
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.lastFrame != Time.frameCount && c.Ready()) c.Step();
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) => invokes.Add((mb, method, Time.time + time, repeat));
        internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.mb == (Object)mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.time + 1e-4f) continue;
                invokes.Remove(inv);
                if (inv.mb == null) continue;
                if (inv.repeat >= 0) invokes.Add((inv.mb, inv.method, inv.at + Math.Max(inv.repeat, Time.deltaTime), inv.repeat));
                Messages.Send(inv.mb, inv.method);
            }
        }

        // ---- destroy at the end of the frame ----
        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time + 1e-4f)
                {
                    destroys.Remove(d);
                    Object.DestroyImmediate(d.obj);
                }
        }

        // ---- work off the main thread (web requests) ----
        /// <summary>The next frame waits for the work, then calls done on the main thread.</summary>
        public static void Track(Task work, Action done)
        {
            lock (tracked) tracked.Add((work, done));
        }

        static void WaitTracked()
        {
            (Task work, Action done)[] now;
            lock (tracked)
            {
                now = tracked.ToArray();
                tracked.Clear();
            }
            foreach (var t in now)
            {
                // The frame blocks until each tracked task ends, so a request always finishes
                // within one frame, while in Unity frames keep running; a failed task's exception
                // is dropped and done still runs.
                try { t.work.Wait(); } catch (Exception) { }
                Call(() => { t.done(); return null; }, "web request");
            }
        }

        /// <summary>Runs `await` continuations of the game's async methods on the frame loop, as Unity does.</summary>
        sealed class FrameContext : SynchronizationContext
        {
            readonly List<(SendOrPostCallback d, object state)> posts = new List<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state)
            {
                lock (posts) posts.Add((d, state));
            }
            /// <summary>
            /// Runs the callback at once on whatever thread calls it; Unity's context does this
            /// only on the main thread, and otherwise queues it and blocks the caller until the
            /// main thread has run it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
            internal void Drain()
            {
                (SendOrPostCallback d, object state)[] now;
                lock (posts)
                {
                    now = posts.ToArray();
                    posts.Clear();
                }
                foreach (var p in now) Call(() => { p.d(p.state); return null; }, "async continuation");
            }
            internal void Clear()
            {
                lock (posts) posts.Clear();
            }
        }

        // ---- tests: a new world ----
        /// <summary>Destroys every object without messages and clears the loop, scenes, time and the stand-ins' state.</summary>
        public static void Reset()
        {
            WaitTracked();
            foreach (var r in GameObject.roots.ToArray()) MarkDestroyed(r.gameObject);
            GameObject.roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            context.Clear();
            context = new FrameContext(); // awaits of the old world that finish later post to the old context
            Errors.Clear();
            Time.Reset();
            Resources.Reset();
            SceneManagement.SceneManager.Reset();
            OnReset?.Invoke();
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var c in go.transform.children) MarkDestroyed(c.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        // ---- the screen ----
        /// <summary>The active UI: each object that shows a text or takes a touch, by path.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                var parts = new List<string>();
                var text = go.GetComponents<Text>().FirstOrDefault(t => t.enabled);
                if (text != null && !string.IsNullOrEmpty(text.text)) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
                var input = go.GetComponents<InputField>().FirstOrDefault();
                if (input != null) parts.Add("[input \"" + input.text + "\"]");
                var button = go.GetComponents<Button>().FirstOrDefault();
                if (button != null) parts.Add(button.IsInteractable() ? "[button]" : "[button off]");
                var toggle = go.GetComponents<Toggle>().FirstOrDefault();
                if (toggle != null) parts.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
                var slider = go.GetComponents<Slider>().FirstOrDefault();
                if (slider != null) parts.Add("[slider " + slider.value.ToString("0.##") + "]");
                if (go.GetComponents<EventTrigger>().Any()) parts.Add("[touch]");
                if (parts.Count > 0) sb.Append(go.transform.Path()).Append(' ').Append(string.Join(" ", parts)).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Finds an active object by its path from the root ("Canvas/UIRoot/...") or as GameObject.Find does.</summary>
        public static GameObject FindPath(string path)
        {
            foreach (var go in GameObject.SceneObjects())
                if (go.activeInHierarchy && go.transform.Path() == path) return go;
            return GameObject.Find(path);
        }

        /// <summary>A finger on the object: pointer down/up (EventTrigger and pointer handlers), then the click.</summary>
        public static bool Tap(string path)
        {
            var go = FindPath(path);
            if (go == null)
            {
                Debug.Log("tap: no active object " + path);
                return false;
            }
            // No raycast is made and the handlers' enabled state is not checked, so an object
            // behind another, or a disabled handler component, still gets the touch; Unity's
            // EventSystem reaches only the frontmost raycast target and active, enabled
            // behaviours.
            var data = new PointerEventData(null) { pointerPress = go };
            foreach (var c in go.components.ToArray())
            {
                if (c is IPointerDownHandler d) Call(() => { d.OnPointerDown(data); return null; }, "OnPointerDown");
                if (c is EventTrigger et) et.Fire(EventTriggerType.PointerDown, data);
            }
            foreach (var c in go.components.ToArray())
            {
                if (c is IPointerUpHandler u) Call(() => { u.OnPointerUp(data); return null; }, "OnPointerUp");
                if (c is EventTrigger et) et.Fire(EventTriggerType.PointerUp, data);
            }
            foreach (var c in go.components.ToArray())
            {
                if (c is IPointerClickHandler h) Call(() => { h.OnPointerClick(data); return null; }, "OnPointerClick");
                if (c is EventTrigger et) et.Fire(EventTriggerType.PointerClick, data);
            }
            return true;
        }

        /// <summary>Types into an InputField and ends the edit.</summary>
        public static bool Type(string path, string text)
        {
            var field = FindPath(path)?.GetComponent<InputField>();
            if (field == null) return false;
            field.text = text;
            Call(() => { field.onEndEdit.Invoke(text); return null; }, "onEndEdit");
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected internal set; }
        public float progress { get; protected internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// A handler added after Complete is never called; Unity calls it at once when the
        /// operation is already done.
        /// </summary>
        public event Action<AsyncOperation> completed;
        protected internal void Complete()
        {
            isDone = true;
            progress = 1f;
            completed?.Invoke(this);
        }
    }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        internal bool done;
        internal int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt - 1e-4f;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation ao: return ao.isDone;
                case Coroutine co: return co.done;
                // WaitForEndOfFrame, WaitForFixedUpdate, null and any other yielded value resume
                // at the next frame's coroutine step; Unity resumes WaitForEndOfFrame late in the
                // same frame and WaitForFixedUpdate after the next physics step.
                default: return true;
            }
        }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            while (!done)
            {
                var top = stack.Peek();
                bool more = false;
                var r = Host.Call(() => top.MoveNext(), owner.GetType().Name + " coroutine");
                if (r is bool b) more = b;
                else if (r == null)
                {
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator e && !(cur is CustomYieldInstruction))
                {
                    stack.Push(e);
                    continue;
                }
                waitFor = cur;
                if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            Host.Forget(this);
        }
    }
}
