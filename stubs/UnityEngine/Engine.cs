// Stand-in for the Unity player loop: what the host (examples/Player or a test) drives.
// Engine.Step runs one frame: FixedUpdate and physics messages, Update, coroutines and Invoke, LateUpdate, end of frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly List<Coroutine> s_EndOfFrame = new List<Coroutine>();
        static float s_FixedAccumulator;
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        internal static int s_PendingScene = -1;
        internal static string s_PendingSceneName;

        // names of the scenes in the build, by build index
        public static List<string> scenesInBuild = new List<string>();
        public static event Action<string> onLog;
        // every audio id the audio stand-in was asked to play, in order
        public static readonly List<string> audioPlayed = new List<string>();

        internal class InvokeEntry
        {
            public string method;
            public float time;
            public float repeat;
        }

        // ---------------------------------------------------------------- host helpers
        public static void Step() { Step(1f / 30f); }
        /// <summary>
        /// Each frame advances by the dt it is given, not by measured time, so a run repeats
        /// exactly; in Unity the frame time is the real elapsed time.
        /// </summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            foreach (MonoBehaviour mb in Behaviours()) CallStart(mb);
            s_FixedAccumulator += Time.deltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixed = true;
                foreach (MonoBehaviour mb in Behaviours()) Call(mb, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.s_InFixed = false;
            }
            foreach (MonoBehaviour mb in Behaviours()) { CallStart(mb); Call(mb, "Update"); }
            foreach (Component c in EngineComponents()) c.OnEngineUpdate();
            foreach (MonoBehaviour mb in Behaviours(true)) RunInvokes(mb);
            foreach (MonoBehaviour mb in Behaviours(true)) RunCoroutines(mb, false);
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "LateUpdate");
            Coroutine[] eof = s_EndOfFrame.ToArray();
            s_EndOfFrame.Clear();
            foreach (Coroutine c in eof) { c.m_Wait = null; Advance(c); }
            EndOfFrame();
        }

        public static void Run(float seconds) { Run(seconds, 1f / 30f); }
        public static void Run(float seconds, float dt)
        {
            int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / dt - 1E-4f));
            for (int i = 0; i < frames; i++) Step(dt);
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear();
            s_DestroyQueue.Clear();
            s_EndOfFrame.Clear();
            s_Resources.Clear();
            s_FixedAccumulator = 0f;
            s_PendingScene = -1;
            s_PendingSceneName = null;
            scenesInBuild = new List<string>();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Application.Reset();
            SceneManager.Reset();
            Physics.Reset();
            nativeAnswers.Clear();
            nativeCalls.Clear();
            audioPlayed.Clear();
            // The screen size goes back to a fixed 1280 by 720 here, while in Unity it reports the
            // real display or window.
            Screen.width = 1280;
            Screen.height = 720;
            ResetHooks?.Invoke();
        }

        // stand-ins of other libraries hook their own reset here (pools, audio record, ...)
        public static event Action ResetHooks;

        // a prefab-like object: not in the scene, never updated, only instantiated
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        // what Resources.Load gives for a path (otherwise a blank placeholder)
        public static void AddResource(string path, Object asset) { s_Resources[path] = asset; }

        // art a test gives a placeholder skeleton: an animation's length and its named events
        public static void DefineAnimation(SkeletonRenderer skeleton, string animation, float duration, params (float time, string name)[] events)
        {
            List<KeyValuePair<float, string>> list = new List<KeyValuePair<float, string>>();
            foreach ((float time, string name) e in events) list.Add(new KeyValuePair<float, string>(e.time, e.name));
            skeleton.skeleton.Data.Define(animation, duration, list);
        }

        // the project's layer collision matrix: colliders on these two layers pass through each other
        public static void IgnoreLayerCollision(string layerA, string layerB)
        {
            int a = LayerMask.NameToLayer(layerA), b = LayerMask.NameToLayer(layerB);
            Physics.s_IgnoredLayers.Add(a * 32 + b);
            Physics.s_IgnoredLayers.Add(b * 32 + a);
        }

        // input a player would give
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void HoldKey(KeyCode key, bool held) { Input.Hold(key, held); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }
        public static void SetMousePosition(Vector3 p) { Input.mousePosition = p; }
        public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches; }
        public static void SetTouchPressureSupported(bool b) { Input.s_PressureSupported = b; }
        public static void SetPlatform(RuntimePlatform platform) { Application.s_Platform = platform; }

        // the Android device: answers by method name, and the calls it was given
        public static readonly Dictionary<string, string> nativeAnswers = new Dictionary<string, string>();
        public static readonly List<string> nativeCalls = new List<string>();
        /// <summary>
        /// className and args are ignored. The answer depends on the method name alone and is a
        /// string or null, so two classes with a method of the same name share one answer. A real
        /// Android call reaches that Java class's method with those arguments and returns its typed
        /// result.
        /// </summary>
        internal static object NativeCall(string className, string method, object[] args)
        {
            nativeCalls.Add(method);
            string answer;
            return nativeAnswers.TryGetValue(method, out answer) ? answer : null;
        }

        internal static void Log(string s) { Console.WriteLine(s); onLog?.Invoke(s); }

        // ---------------------------------------------------------------- registry
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
        }
        internal static List<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_Objects) if (!go.m_Destroyed && go.transform.parent == null) list.Add(go);
            return list;
        }

        static List<MonoBehaviour> Behaviours(bool includeDisabled = false)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && mb.m_Awoken && (includeDisabled || mb.enabled) && !Pending(mb)) list.Add(mb);
                }
            }
            return list;
        }

        // Destroy()ed this frame: no more updates before it goes at the end of the frame
        static bool Pending(Component c)
        {
            if (c.m_DestroyQueued) return true;
            for (Transform t = c.transform; t != null; t = t.m_Parent) if (t.gameObject.m_DestroyQueued) return true;
            return false;
        }

        static List<Component> EngineComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    Behaviour b = c as Behaviour;
                    if (!(c is MonoBehaviour) && (b == null || b.enabled)) list.Add(c);
                }
            }
            return list;
        }

        internal static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in s_Objects)
                {
                    if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
                }
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if (t == null || t.gameObject.name != parts[i]) { match = false; break; }
                    t = t.parent;
                }
                if (match && (!rooted || t == null)) return go;
            }
            return null;
        }

        // ---------------------------------------------------------------- lifecycle
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + "::" + name + "/" + args;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
                }
                if (m != null) break;
            }
            s_Methods[key] = m;
            return m;
        }

        static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            if (mb.m_Destroyed) return null;
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return null;
            object r;
            try { r = m.Invoke(mb, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            IEnumerator routine = r as IEnumerator;
            if (routine != null) StartCoroutine(mb, routine, null);
            return r;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            object[] args = null;
            if (m != null) args = new[] { value };
            else
            {
                m = FindMethod(mb.GetType(), name, 0);
                if (m == null) return false;
            }
            try
            {
                IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void SendPhysicsMessage(GameObject go, string name, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || !mb.m_Awoken) continue;
                if (FindMethod(mb.GetType(), name, 1) != null) Call(mb, name, arg);
                else if (FindMethod(mb.GetType(), name, 0) != null) Call(mb, name);
            }
        }

        static void CallStart(MonoBehaviour mb)
        {
            if (mb.m_Started || mb.m_Destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) return;
            mb.m_Started = true;
            Call(mb, "Start");
        }

        static void AwakeAndEnable(Component c)
        {
            if (c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Call(mb, "Awake");
            }
            Behaviour b = c as Behaviour;
            bool on = b == null || b.enabled;
            if (on && !c.m_EnableCalled && !c.m_Destroyed && c.gameObject.activeInHierarchy)
            {
                c.m_EnableCalled = true;
                c.OnEngineEnable();
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Call(mb, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (!c.m_EnableCalled) return;
            c.m_EnableCalled = false;
            c.OnEngineDisable();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Call(mb, "OnDisable");
        }

        internal static void ComponentAdded(Component c) { AwakeAndEnable(c); }
        internal static void EnableComponent(Component c) { AwakeAndEnable(c); }
        internal static void DisableComponent(Component c) { Disable(c); }

        static void Subtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.m_Children.ToArray()) Subtree(child, list);
        }

        internal static void Activate(GameObject go)
        {
            if (go.IsAsset) return;
            List<GameObject> list = new List<GameObject>();
            Subtree(go.transform, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components.ToArray()) AwakeAndEnable(c);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            Subtree(go.transform, list);
            foreach (GameObject g in list)
            {
                if (g.activeInHierarchy) continue;
                foreach (Component c in g.m_Components.ToArray())
                {
                    Disable(c);
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) { foreach (Coroutine co in mb.m_Coroutines) co.m_Done = true; mb.m_Coroutines.Clear(); }
                }
            }
        }

        // ---------------------------------------------------------------- destroy
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.m_DestroyQueued) return;
            if (t <= 0f) obj.m_DestroyQueued = true;
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> list = new List<GameObject>();
                Subtree(go.transform, list);
                foreach (GameObject g in list) foreach (Component c in g.m_Components.ToArray()) Disable(c);
                foreach (GameObject g in list)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        c.OnEngineDestroy();
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Awoken) Call(mb, "OnDestroy");
                        c.m_Destroyed = true;
                    }
                    g.m_Destroyed = true;
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                s_Objects.RemoveAll(o => o.m_Destroyed);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                Disable(comp);
                comp.OnEngineDestroy();
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_Awoken) Call(mb, "OnDestroy");
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void EndOfFrame()
        {
            for (int i = 0; i < s_DestroyQueue.Count; i++)
            {
                KeyValuePair<Object, float> e = s_DestroyQueue[i];
                if (e.Value <= Time.time + 1E-5f)
                {
                    s_DestroyQueue.RemoveAt(i--);
                    DestroyNow(e.Key);
                }
            }
            if (s_PendingScene >= 0 || s_PendingSceneName != null) SceneManager.FinishLoad();
            Input.EndFrame();
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in Roots())
            {
                DestroyNow(go);
            }
        }

        // ---------------------------------------------------------------- coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { m_Routine = routine, m_Name = name, m_Owner = owner };
            // A coroutine started on an inactive GameObject comes back already finished with no
            // message here; Unity logs an error and does not start it.
            if (routine == null || !owner.gameObject.activeInHierarchy) { c.m_Done = true; return c; }
            c.m_Stack.Push(routine);
            owner.m_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        // moves the coroutine to its next yield; false when it is finished
        static void Advance(Coroutine c)
        {
            while (!c.m_Done && c.m_Stack.Count > 0)
            {
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; break; }
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.m_Done = true; break; }
                if (!more) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { c.m_Stack.Push(nested); continue; }
                c.m_Frame = Time.frameCount;
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null) { c.m_Wait = new WaitUntilTime(Time.time + wfs.m_Seconds, false); return; }
                WaitForSecondsRealtime wr = y as WaitForSecondsRealtime;
                if (wr != null) { c.m_Wait = new WaitUntilTime(Time.realtimeSinceStartup + wr.m_Seconds, true); return; }
                if (y is WaitForEndOfFrame) { c.m_Wait = y; s_EndOfFrame.Add(c); return; }
                c.m_Wait = y;
                return;
            }
            if (c.m_Stack.Count == 0) c.m_Done = true;
        }

        class WaitUntilTime
        {
            public float time; public bool real;
            public WaitUntilTime(float t, bool r) { time = t; real = r; }
        }

        static bool Ready(object wait)
        {
            // WaitForFixedUpdate counts as ready at once, so the coroutine resumes in the next
            // frame's ordinary coroutine pass after Update; in Unity it resumes after the next
            // FixedUpdate and physics step.
            if (wait == null || wait is WaitForFixedUpdate) return true;
            WaitUntilTime w = wait as WaitUntilTime;
            if (w != null) return (w.real ? Time.realtimeSinceStartup : Time.time) >= w.time - 1E-5f;
            if (wait is WaitForEndOfFrame) return false;
            Coroutine other = wait as Coroutine;
            if (other != null) return other.m_Done;
            AsyncOperation op = wait as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        static void RunCoroutines(MonoBehaviour mb, bool unused)
        {
            foreach (Coroutine c in mb.m_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_Wait is WaitForEndOfFrame || c.m_Frame == Time.frameCount) continue;
                if (Ready(c.m_Wait)) { c.m_Wait = null; Advance(c); }
            }
            mb.m_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            mb.m_Invokes.Add(new InvokeEntry { method = method, time = Time.time + time, repeat = repeat });
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (InvokeEntry e in mb.m_Invokes.ToArray())
            {
                if (!mb.m_Invokes.Contains(e) || Time.time < e.time - 1E-5f) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else mb.m_Invokes.Remove(e);
                // A method name that matches nothing is skipped silently here, since Call returns
                // null; Unity logs that the Invoke could not be called.
                Call(mb, e.method);
            }
        }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSecondsRealtime(float seconds) { m_Seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }
}
