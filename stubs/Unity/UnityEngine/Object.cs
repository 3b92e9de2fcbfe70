// Stand-in for UnityEngine's object model: Object (with Unity's null semantics for destroyed objects),
// GameObject, Component, Behaviour, MonoBehaviour, Transform and RectTransform. Messages (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy ...) are found by reflection and sent as Unity sends them; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool destroyed;
        readonly int id = ++nextId;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() => id;
        public override string ToString() => name;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Host.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyComponent();
            else obj.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // This marks the root of the hierarchy, so a child passed in keeps its whole tree
            // across loads. For an object that is not a root, Unity only logs a warning and does
            // nothing.
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var c = (T)Cloner.Clone(original, null, false);
            Transform t = (c as GameObject)?.transform ?? (c as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return c;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var c = (T)Cloner.Clone(original, parent, false);
            Transform t = (c as GameObject)?.transform ?? (c as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return c;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
            => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var list = new List<T>();
            foreach (var go in GameObject.SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (go is T g) list.Add(g);
                foreach (var c in go.components.ToArray())
                    if (c is T t && !c.destroyed && (includeInactive || !(c is Behaviour b) || b.enabled)) list.Add(t);
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;          // a prefab or other asset: not in the scene, gets no messages
        internal bool isBlank;          // a placeholder that answers lookups (see Blanks)
        internal bool dontDestroy;
        internal static readonly List<Transform> roots = new List<Transform>();
        [ThreadStatic] internal static GameObject constructing;

        /// <summary>
        /// Any string is accepted here. Unity throws when a tag that is not defined in the project
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            var prev = constructing;
            constructing = this;
            // Every object gets a RectTransform as its transform, so GetComponent<RectTransform>()
            // always finds one. Unity gives a new GameObject a plain Transform.
            try { components.Add(new RectTransform()); }
            finally { constructing = prev; }
            if (!asset) roots.Add(transform);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return !destroyed;
            }
        }


        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Messages.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var prev = constructing;
            constructing = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { constructing = prev; }
            c.gameObject = this;
            components.Add(c);
            if (isBlank) Blanks.Fill(c);
            if (!isAsset && activeInHierarchy && c is MonoBehaviour mb) Messages.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return isBlank ? Blanks.AddBlank(this, type) : null;
        }
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Subtree(includeInactive))
                foreach (var c in go.components)
                    if (c is T t && !c.destroyed) return t;
            return isBlank ? (T)(object)Blanks.AddBlank(this, typeof(T)) : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var go in Subtree(includeInactive))
                foreach (var c in go.components)
                    if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToArray())
                if (includeInactive || child.gameObject.activeSelfValue)
                    foreach (var g in child.gameObject.Subtree(includeInactive)) yield return g;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            // The message is sent even when the object is inactive. Unity's SendMessage is not
            // delivered to inactive objects.
            bool found = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && Messages.Find(mb.GetType(), methodName) != null)
                {
                    found = true;
                    Messages.Send(mb, methodName, value);
                }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        /// <summary>All live scene objects, depth first from the roots in order.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var r in roots.ToArray())
                if (!r.destroyed)
                    foreach (var g in r.gameObject.Subtree(true)) yield return g;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                bool rootOnly = name.StartsWith("/");
                foreach (var go in SceneObjects())
                {
                    if (!go.activeInHierarchy || go.name != parts[0]) continue;
                    if (rootOnly && go.transform.parent != null) continue;
                    var t = go.transform.FindPath(parts, 1, false);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// An unknown tag just finds nothing here and returns null. Unity throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy && !isAsset) Messages.ActiveChanged(this, false);
            var p = transform.parent;
            if (p != null) p.children.Remove(transform);
            else roots.Remove(transform);
            DestroyTree();
        }

        void DestroyTree()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Messages.Send(mb, "OnDestroy");
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        protected Component() { go = GameObject.constructing; }

        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform => go?.transform;
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go?.name; } set { go.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        internal virtual void DestroyComponent()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb)
            {
                if (mb.enabled && go.activeInHierarchy && mb.awoken) Messages.Send(mb, "OnDisable");
                Host.StopCoroutines(mb);
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && mb.awoken && !go.isAsset && go.activeInHierarchy)
                    Messages.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Host.StartCoroutine(this, routine);
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Messages.Find(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutine(this, routine, null);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutine(this, null, routine);

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1);
        public void CancelInvoke() => Host.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }
        public Transform root
        {
            get
            {
                var t = this;
                while (t.parentT != null) t = t.parentT;
                return t;
            }
        }
        public int childCount => children.Count;
        public Vector3 position
        {
            // Only the parents' positions are added. Unity's world position also applies each
            // parent's rotation and scale, so the two agree only while parents are unrotated with
            // scale one. Example: a parent at (10,0,0) with scale 2 and a child with localPosition
            // (1,0,0) gives (11,0,0) here and (12,0,0) in Unity.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        public Vector3 eulerAngles
        {
            // Parent and child angles are summed and never wrapped. Unity composes rotations and
            // reports angles in 0 to 360, which matches this sum, up to a multiple of 360, only
            // when all rotations are about one axis such as z.
            get { return parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
        }
        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }
        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT && !ReferenceEquals(p, null)) return;
            if (!ReferenceEquals(p, null) && p.destroyed) p = null;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this);
            else GameObject.roots.Remove(this);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.go.isAsset != go.isAsset) MarkAsset(p.go.isAsset);
            }
            else if (!go.isAsset) GameObject.roots.Add(this);
            if (worldPositionStays) position = world;
            bool now = go.activeInHierarchy;
            if (was != now && !go.isAsset) Messages.ActiveChanged(go, now);
        }
        void MarkAsset(bool asset)
        {
            go.isAsset = asset;
            foreach (var c in children) c.MarkAsset(asset);
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list, whereas Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : GameObject.roots.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            var list = parentT != null ? parentT.children : GameObject.roots;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Finds a child by name or by an "a/b/c" path (inactive children too). A blank object adds the missing part.</summary>
        public Transform Find(string path) => FindPath(path.Split('/'), 0, true);
        internal Transform FindPath(string[] parts, int i, bool addBlanks)
        {
            if (i >= parts.Length) return this;
            var child = children.FirstOrDefault(c => c.go.name == parts[i] && !c.destroyed);
            if (child == null)
            {
                if (!addBlanks || !go.isBlank) return null;
                child = Blanks.Child(this, parts[i]);
            }
            return child.FindPath(parts, i + 1, addBlanks);
        }

        /// <summary>
        /// This adds the position alone, where Unity's TransformPoint also applies rotation and
        /// scale. InverseTransformPoint likewise only subtracts the position.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + p;
        public Vector3 InverseTransformPoint(Vector3 p) => p - position;

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>"a/b/c" from the root; used by Host.Show and Tap.</summary>
        public string Path() => parentT == null ? go.name : parentT.Path() + "/" + go.name;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The rect is built from sizeDelta and pivot only, as though the anchors met at one point.
        /// Unity also widens it by the span between anchorMin and anchorMax. Example: size 100×50
        /// with pivot (0.5, 0.5) gives x -50 and y -25.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only runs the constructor. Unity's CreateInstance also sends Awake and OnEnable to
        /// the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    /// <summary>Finds and sends MonoBehaviour messages by reflection, as Unity does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }

        /// <summary>Calls the message; an exception is logged (and kept by Host) and the game goes on, as in Unity.</summary>
        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object r = Host.Call(() => m.Invoke(mb, args), mb.GetType().Name + "." + name);
            if (r is IEnumerator e && mb.gameObject.activeInHierarchy) Host.StartCoroutine(mb, e);
        }

        /// <summary>While a scene is built, Awake and OnEnable wait until all its objects are there, as in Unity.</summary>
        internal static List<MonoBehaviour> deferred;

        internal static void Wake(MonoBehaviour mb)
        {
            if (deferred != null)
            {
                deferred.Add(mb);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through the part of the tree whose active state changed.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset || go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (nowActive) Wake(mb);
                else if (mb.awoken)
                {
                    if (mb.enabled) Send(mb, "OnDisable");
                    Host.StopCoroutines(mb);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) ActiveChanged(child.gameObject, nowActive);
        }
    }
}
