// Stand-in for Unity's object model: UnityEngine.Object (with Unity's null check after Destroy), GameObject,
// Component, Behaviour and MonoBehaviour. It keeps the objects and runs their messages; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return instanceId; }

        /// <summary>
        /// Unity writes the type with its namespace, such as "Cube (UnityEngine.GameObject)", while
        /// this stub uses only the short type name, such as "Cube (GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return instanceId; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            StandIn.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, null, null, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, position, rotation, parent); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation, null); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(GameObject).IsAssignableFrom(typeof(T)))
                return StandIn.AllGameObjects.Where(g => g.activeInHierarchy).Cast<T>().ToArray();
            return StandIn.AllGameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>()
                .Where(c => !(c is Behaviour b) || b.enabled).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        /// <summary>
        /// In Unity, reading transform through a destroyed component throws
        /// MissingReferenceException. This stub still returns the owner's Transform, because
        /// RemoveComponent leaves the owner field set.
        /// </summary>
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public bool CompareTag(string t) { return owner.CompareTag(t); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public virtual bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && mb.awakened)
                    mb.CallMessage(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void SetEnabledQuietly(bool value) { isEnabled = value; }

        public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(Messages.Invoke(this, methodName, null, false) as IEnumerator);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(Messages.Invoke(this, methodName, value, true) as IEnumerator);
        }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine, null, null); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, null, routine, null); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, null, null, methodName); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        public void Invoke(string methodName, float time) { StandIn.ScheduleInvoke(this, methodName, time); }
        public void CancelInvoke() { StandIn.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { StandIn.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return StandIn.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Calls a message of this behaviour by name (any access), with no argument or, when one is given, with it
        /// where the method takes one; coroutine methods are started; an exception is logged, as Unity does.
        /// </summary>
        internal void CallMessage(string message, object arg = null, bool hasArg = false)
        {
            if (Messages.Find(GetType(), message, 0) == null && (!hasArg || Messages.Find(GetType(), message, 1) == null)) return;
            try
            {
                object result = Messages.Invoke(this, message, arg, hasArg);
                if (result is IEnumerator routine && gameObject.activeInHierarchy) Coroutines.Start(this, routine, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Stops this behaviour's work and sends OnDisable (if it was running) and OnDestroy.</summary>
        internal void TearDown(bool wasRunning)
        {
            Coroutines.StopAll(this);
            StandIn.CancelInvoke(this, null);
            if (wasRunning && enabled && awakened) CallMessage("OnDisable");
            if (awakened) CallMessage("OnDestroy");
        }
    }

    /// <summary>Finds and calls message methods by name at any access level, as Unity does.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method of that name taking exactly argCount parameters, searched up the class chain.</summary>
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        internal static bool Has(Type type, string name) { return Find(type, name, 0) != null || Find(type, name, 1) != null; }

        /// <summary>Calls name(arg) or name(), preferring the one-argument form when an argument is given.</summary>
        internal static object Invoke(object target, string name, object arg, bool hasArg)
        {
            MethodInfo one = Find(target.GetType(), name, 1);
            MethodInfo none = Find(target.GetType(), name, 0);
            MethodInfo m = hasArg ? (one ?? none) : (none ?? one);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg ?? DefaultOf(m.GetParameters()[0].ParameterType) } : null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        private static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        private bool active = true;
        private string objectTag = "Untagged";

        /// <summary>
        /// Unity's layer is a property that logs an error and keeps the old value when given
        /// anything outside 0 to 31. In this stub it is a plain field that takes any int.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Any(t => t == typeof(RectTransform));
            AttachComponent(rect ? new RectTransform() : new Transform());
            StandIn.Register(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// In Unity, setting a tag that is not defined in the tag manager throws UnityException.
        /// This stub stores any string, so every tag counts as defined.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        /// <summary>
        /// In Unity, CompareTag with an undefined tag logs an error and returns false. This stub
        /// only compares the strings, and logs nothing.
        /// </summary>
        public bool CompareTag(string t) { return objectTag == t; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            active = value;
            bool nowActive = activeInHierarchy;
            if (wasActive == nowActive) return;
            if (nowActive) Activated(); else Deactivated();
        }

        internal void SetActiveQuietly(bool value) { active = value; }

        /// <summary>Awake (once) and OnEnable for every behaviour under this object that has just become active.</summary>
        internal void Activated()
        {
            foreach (GameObject go in SelfAndDescendants().Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awakened) { mb.awakened = true; mb.CallMessage("Awake"); }
            foreach (GameObject go in SelfAndDescendants().Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.enabled && mb.awakened && !mb.destroyed) mb.CallMessage("OnEnable");
        }

        internal void Deactivated()
        {
            foreach (GameObject go in SelfAndDescendants().ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    Coroutines.StopAll(mb);
                    if (mb.enabled && mb.awakened) mb.CallMessage("OnDisable");
                }
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
        }

        internal void AttachComponent(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                // Unity swaps the Transform for a RectTransform when a UI component needs one.
                var rect = new RectTransform();
                rect.owner = this;
                rect.TakeOver(transform);
                components[0] = rect;
                return rect;
            }
            // In Unity, asking for a second Transform logs an error and returns null. Here
            // typeof(Transform) passes the check above, so a second Transform is created and
            // attached after components[0].
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                mb.awakened = true;
                mb.CallMessage("Awake");
                if (mb.enabled && !mb.destroyed) mb.CallMessage("OnEnable");
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            // In Unity, destroying a Transform component logs an error that says to destroy the
            // GameObject instead. This stub keeps the Transform silently.
            if (c.destroyed || c is Transform) return;
            if (c is MonoBehaviour mb) mb.TearDown(activeInHierarchy);
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            bool wasActive = activeInHierarchy;
            foreach (GameObject go in SelfAndDescendants().Reverse().ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    mb.TearDown(wasActive && go.activeInHierarchy);
            foreach (GameObject go in SelfAndDescendants().ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                StandIn.Unregister(go);
            }
            transform.DetachFromParent();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }

        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (GameObject go in SelfAndDescendants().Where(g => g.activeInHierarchy).ToList())
                any |= go.Deliver(methodName, null, false);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        private void Send(string methodName, object value, bool hasArg, SendMessageOptions options)
        {
            bool any = activeInHierarchy && Deliver(methodName, value, hasArg);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Calls the method on every behaviour of this object; coroutine methods are started.</summary>
        private bool Deliver(string methodName, object value, bool hasArg)
        {
            bool any = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed || !Messages.Has(mb.GetType(), methodName)) continue;
                any = true;
                object result = Messages.Invoke(mb, methodName, value, hasArg);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            return any;
        }

        /// <summary>Engine messages (triggers, collisions): every behaviour, 0 or 1 parameter, errors logged.</summary>
        internal void SendEngineMessage(string method, object arg)
        {
            if (destroyed) return;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) mb.CallMessage(method, arg, true);
        }

        /// <summary>An active object by name; "A/B" matches the end of its path, "/A/B" a path from a root.</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            return StandIn.AllGameObjects.FirstOrDefault(g =>
            {
                if (!g.activeInHierarchy) return false;
                Transform t = g.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != parts[i]) return false;
                return !rooted || t == null;
            });
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        /// <summary>
        /// In Unity, a tag that is not defined throws UnityException. This stub gives an empty
        /// array instead, and FindWithTag then gives null.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return StandIn.AllGameObjects.Where(g => g.objectTag == tag && g.activeInHierarchy).ToArray();
        }
    }
}
