// Stand-in for the Unity player loop and its services: the frame (Start, fixed steps, Update, coroutines,
// LateUpdate, OnGUI, end of frame, destroys), Time, Input, coroutines and their yields, Invoke, scene loading,
// Resources, Application, Debug, GUI labels and the script attributes. StandIn is the stand-in's own API for the
// player program and the tests: it runs frames, presses keys, registers prefabs and resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        private static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        private static float fixedClock;

        /// <summary>Builds a scene's objects when it loads (the player program's part); gets the scene's name.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Raised by Reset, so that other assemblies can clear their statics.</summary>
        public static event Action Resetting;
        /// <summary>Every line the game logs.</summary>
        public static readonly List<string> Log = new List<string>();
        public static event Action<string> Logged;
        public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");
        public static bool QuitRequested;

        internal static IEnumerable<GameObject> AllGameObjects { get { return objects.ToList(); } }
        public static IReadOnlyList<GameObject> GameObjects { get { return objects.ToList(); } }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }

        /// <summary>Makes an object, built inactive so that none of its scripts woke, a prefab asset under a Resources path: out of the scene, loaded by Resources.Load.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (GameObject go in prefab.SelfAndDescendants().ToList()) objects.Remove(go);
            prefab.SetActiveQuietly(true);
            prefabs[path] = prefab;
        }

        internal static Object LoadAsset(string path, Type type)
        {
            // A path with no registered prefab gets a blank object named after its last segment,
            // which is kept and returned from then on, whereas Unity's Resources.Load returns null
            // for a missing path.
            if (!prefabs.TryGetValue(path, out Object asset))
            {
                // Missing art: a blank object named after the path, kept out of the scene.
                var blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                objects.Remove(blank);
                prefabs[path] = asset = blank;
            }
            var go = (GameObject)asset;
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return go;
            // Asking for a component type the prefab lacks adds one to the prefab here, whereas
            // Unity's typed Load returns null when no asset of that type is at the path.
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

        /// <summary>A key by Unity's name for it ("w", "space", "escape", "up") or by its KeyCode name ("F1", "Escape").</summary>
        public static KeyCode KeyFromName(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
            }
            if (n.Length == 1 && char.IsDigit(n[0])) return (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + n);
            return (KeyCode)Enum.Parse(typeof(KeyCode), n.Replace(" ", ""), true);
        }

        internal static void ScheduleDestroy(Object target, float time) { destroys.Add((target, time)); }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => ReferenceEquals(i.target, target) && i.method == method);
        }

        internal static void WriteLog(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();
        }

        private static void Call(string message, bool onlyStarted = true)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.destroyed && mb.isActiveAndEnabled && (mb.started || !onlyStarted)) mb.CallMessage(message);
        }

        private static void CallStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Behaviours().Where(mb => !mb.started && mb.awakened && mb.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    mb.CallMessage("Start");
                }
            }
        }

        /// <summary>Runs one frame of deltaTime seconds (unscaled).</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            CallStarts();

            float frameDelta = Time.deltaTime;
            while (fixedClock + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedClock += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics.FixedStep();
                Coroutines.Resume(Coroutines.Phase.Fixed);
            }
            Time.deltaTime = frameDelta;

            Call("Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target == null) continue;
                try { Messages.Invoke(invoke.target, invoke.method, null, false); }
                catch (Exception e) { Debug.LogException(e); }
            }
            SceneManager.AdvanceAsync();
            Coroutines.Resume(Coroutines.Phase.Update);
            Call("LateUpdate");
            GUI.labels.Clear();
            Call("OnGUI");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);

            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                Object.DestroyImmediate(d.target);
            }
            Input.down.Clear();
            Input.up.Clear();
        }

        /// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-6f; t += deltaTime) Step(deltaTime);
        }

        /// <summary>Empties the world: no objects, prefabs, keys, scene, time or pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            prefabs.Clear();
            Coroutines.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Time.Reset();
            fixedClock = 0f;
            SceneManager.ResetState();
            GUI.labels.Clear();
            Log.Clear();
            QuitRequested = false;
            Application.targetFrameRate = -1;
            Physics.ResetState();
            MediaState.ResetState();
            Resetting?.Invoke();
        }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, unscaledTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;
        /// <summary>
        /// Advances only when Step runs, by the unscaled frame time, so it stays still during a
        /// frame, unlike Unity's real-time clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = unscaledTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Members are numbered from zero in this order and cover only these keys, so their integer
    /// values differ from Unity's, where for example Return is 13 and A is 97.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, Pause,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(StandIn.KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(StandIn.KeyFromName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(StandIn.KeyFromName(name)); }

        /// <summary>The virtual buttons of the input settings: Cancel is Escape, Pause is the Pause key.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            // Only these two button names exist, each bound to a single key. Any other name
            // throws, as Unity does for a button the input settings do not define.
            switch (buttonName)
            {
                case "Cancel": return GetKeyDown(KeyCode.Escape);
                case "Pause": return GetKeyDown(KeyCode.Pause);
                default: throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal int waitFrame;
        internal float waitTime;
        internal bool done;
    }

    /// <summary>Runs coroutines: each waits on what it last yielded and is resumed in the phase of the frame that suits it.</summary>
    internal static class Coroutines
    {
        internal enum Phase { Fixed, Update, EndOfFrame }

        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co, IEnumerator routine, string name)
        {
            foreach (Coroutine c in running.Where(c => ReferenceEquals(c.owner, owner)).ToList())
            {
                IEnumerator bottom = c.stack.LastOrDefault();
                if (ReferenceEquals(c, co) || (routine != null && c.stack.Contains(routine))
                    || (name != null && bottom != null && bottom.GetType().Name.StartsWith("<" + name + ">")))
                    Finish(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(c);
        }

        internal static void Clear() { running.Clear(); }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        private static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = top.Current;
                co.waitFrame = Time.frameCount;
                co.waitTime = Time.time;
                return;
            }
            Finish(co);
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.waitingOn)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Phase.Fixed;
                case WaitForSeconds w: return phase == Phase.Update && Time.time >= co.waitTime + w.seconds;
                case WaitUntil w: return phase == Phase.Update && w.predicate();
                case Coroutine c: return phase != Phase.Fixed && c.done;
                case AsyncOperation op: return phase == Phase.Update && op.isDone;
                default: return phase == Phase.Update && Time.frameCount > co.waitFrame;
            }
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine co in running.ToList())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                bool ready;
                try { ready = Ready(co, phase); }
                catch (Exception e) { Debug.LogException(e); Finish(co); continue; }
                if (ready) Advance(co);
            }
        }
    }

    /// <summary>Copies an object and its hierarchy as Instantiate does: serialized fields copied, inner references pointed at the copies.</summary>
    internal static class Cloner
    {
        private static readonly System.Reflection.BindingFlags Fields =
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.position = position ?? (parent != null ? parent.TransformPoint(source.transform.localPosition) : source.transform.position);
            copy.transform.rotation = rotation ?? (parent != null ? parent.rotation * source.transform.localRotation : source.transform.rotation);
            if (source.activeSelf) copy.SetActive(true);
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.SetActive(false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localScale = from.localScale;
            if (from is RectTransform rf && to is RectTransform rt)
            {
                rt.anchoredPosition = rf.anchoredPosition;
                rt.sizeDelta = rf.sizeDelta;
            }
            foreach (Component c in source.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachComponent(cc);
                if (c is Behaviour b) ((Behaviour)cc).SetEnabledQuietly(b.enabled);
                map[c] = cc;
            }
            foreach (Transform child in from.children.ToList())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(to, false);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                if (child.gameObject.activeSelf) childCopy.SetActive(true);
            }
            return copy;
        }

        private static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins";
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool standIn = IsStandIn(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!standIn && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return IsStandIn(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (map.TryGetValue(value, out object seen)) return seen;
            Type t = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = result;
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(t);
                map[value] = result;
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            if (t.IsValueType || value is Delegate || (t.Namespace ?? "").StartsWith("System") || t.GetConstructor(Type.EmptyTypes) == null) return value;
            object clone = Activator.CreateInstance(t);
            map[value] = clone;
            CopyFields(value, clone, t, map);
            return clone;
        }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { return StandIn.PersistentDataPath; } }

        public static void Quit()
        {
            // Only a flag is set and a line logged. Frames keep running until the caller checks
            // QuitRequested, whereas Unity's player shuts down.
            StandIn.QuitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.WriteLog(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings, errors and exceptions become plain log lines marked by a text prefix. They go
        /// into the same Log list and console as ordinary messages, with no separate log type as in
        /// Unity.
        /// </summary>
        public static void LogWarning(object message) { StandIn.WriteLog("Warning: " + message); }
        public static void LogError(object message) { StandIn.WriteLog("Error: " + message); }
        public static void LogException(Exception exception) { StandIn.WriteLog("Exception: " + exception); }
        /// <summary>
        /// The ray overloads draw nothing and ignore their arguments, unlike Unity, which draws the
        /// line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Resources
    {
        public static Object Load(string path) { return StandIn.LoadAsset(path, null); }
        public static Object Load(string path, Type systemTypeInstance) { return StandIn.LoadAsset(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return StandIn.LoadAsset(path, typeof(T)) as T; }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Immediate-mode labels: the texts drawn in this frame's OnGUI are kept until the next.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        /// <summary>
        /// Nothing is drawn: position and style are ignored and only the text is kept in labels,
        /// which Step clears before each OnGUI pass.
        /// </summary>
        public static void Label(Rect position, string text) { labels.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }

    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<string> buildScenes = new List<string> { "SceneMenu" };
        private static Scene active;
        private static string pending;
        private static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { pending = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { pending = buildScenes[sceneBuildIndex]; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            loading.Add(op);
            return op;
        }

        /// <summary>Climbs each loading operation's progress; held at 0.9 until activation is allowed.</summary>
        internal static void AdvanceAsync()
        {
            foreach (AsyncOperation op in loading.ToList())
            {
                // Progress rises by a fixed 0.3 per frame rather than with real loading, so it
                // reaches 0.9 on the third AdvanceAsync call. After that the scene is queued once
                // allowSceneActivation is true and loads at the start of the next Step.
                if (op.progress < 0.9f) op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation && pending != op.sceneName)
                {
                    pending = op.sceneName;
                    pendingOps.Add(op);
                    loading.Remove(op);
                }
            }
        }

        private static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

        /// <summary>Carries out a requested load at the start of a frame: the old scene's objects go, the new one is built.</summary>
        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            foreach (GameObject root in StandIn.AllGameObjects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                if (!root.destroyed) root.DestroyNow();
            // A name not yet known is appended and loaded, taking the next build index, whereas
            // Unity refuses to load a scene missing from the build settings and logs an error.
            if (!buildScenes.Contains(sceneName)) buildScenes.Add(sceneName);
            active = new Scene { name = sceneName, buildIndex = buildScenes.IndexOf(sceneName) };
            StandIn.SceneBuilder?.Invoke(sceneName);
            foreach (AsyncOperation op in pendingOps)
            {
                op.progress = 1f;
                op.isDone = true;
            }
            pendingOps.Clear();
            // Every load is reported as LoadSceneMode.Single, because nothing here loads scenes
            // additively.
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetState()
        {
            active = new Scene { name = "", buildIndex = -1 };
            pending = null;
            loading.Clear();
            pendingOps.Clear();
            sceneLoaded = null;
        }
    }
}
