// Stand-in for Unity's asset side: Resources.Load (views under Resources/<path>.txt, else blank placeholders for
// the game's missing art and prefabs), the blanks that fill a placeholder's serialized fields and answer lookups,
// and Instantiate's deep copy of an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Unlike Unity, where the untyped Load can return an asset of any type, this stub always
        /// loads the path as a GameObject and caches it under that type.
        /// </summary>
        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out var o)) return o;
            // A path with no asset gives a blank placeholder here rather than null as in Unity: a
            // GameObject from a view file or a blank prefab, a blank component on that prefab, or
            // a blank asset of the type asked for. Code that checks the result for null therefore
            // never sees a missing asset in this stub.
            if (type == typeof(GameObject) || type == typeof(Object))
                o = Views.Load(path) ?? Blanks.Prefab(path);
            else if (typeof(Component).IsAssignableFrom(type))
                o = Load<GameObject>(path).GetComponent(type);
            else
                o = Blanks.Asset(type, path);
            return loaded[(path, type)] = o;
        }
        internal static void Reset() => loaded.Clear();
    }

    /// <summary>Blank placeholders for missing assets, and the lookups a blank object answers.</summary>
    internal static class Blanks
    {
        const int ArrayLength = 10;
        [ThreadStatic] static int depth;

        internal static Type FindType(string name, Type baseType) =>
            AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>A blank prefab named by the path's last part, carrying the component of that name if there is one.</summary>
        internal static GameObject Prefab(string path)
        {
            string name = path.Split('/').Last();
            var go = new GameObject(name, true) { isBlank = true };
            var type = FindType(name, typeof(Component));
            if (type != null) go.AddComponent(type);
            return go;
        }

        internal static Object Asset(Type type, string name)
        {
            if (type.IsAbstract) type = type == typeof(Texture) ? typeof(Texture2D) : typeof(Sprite);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        internal static Transform Child(Transform parent, string name)
        {
            var go = new GameObject(name, parent.gameObject.isAsset) { isBlank = true };
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>A blank component of the type asked for (Graphic and Selectable as Image and Button).</summary>
        internal static Component AddBlank(GameObject go, Type type)
        {
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            if (type.IsAssignableFrom(typeof(UI.Image))) type = typeof(UI.Image);
            else if (type.IsAssignableFrom(typeof(UI.Button))) type = typeof(UI.Button);
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            var c = go.AddComponent(type);
            if ((c is UI.Button || c is UI.Toggle) && go.components.All(x => !(x is UI.Image))) go.AddComponent<UI.Image>();
            return c;
        }

        internal static bool IsEngineObject(Type t) => typeof(Object).IsAssignableFrom(t);

        /// <summary>Gives each null serialized engine-object field of a component on a blank object a blank.</summary>
        internal static void Fill(Component c)
        {
            if (depth > 8) return;
            depth++;
            try
            {
                foreach (var f in Serialized(c.GetType()))
                {
                    if (f.GetValue(c) != null && !(f.GetValue(c) is Object o && !o)) continue;
                    var ft = f.FieldType;
                    if (ft == c.GetType()) f.SetValue(c, c); // a field of the component's own class: itself, not an endless chain of blanks
                    else if (IsEngineObject(ft)) f.SetValue(c, Make(c.gameObject, ft, f.Name));
                    else if (ft.IsArray && IsEngineObject(ft.GetElementType()))
                    {
                        var items = Many(c.gameObject, ft.GetElementType(), f.Name);
                        var arr = Array.CreateInstance(ft.GetElementType(), items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        f.SetValue(c, arr);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsEngineObject(ft.GetGenericArguments()[0]))
                    {
                        var list = (IList)Activator.CreateInstance(ft);
                        foreach (var item in Many(c.gameObject, ft.GetGenericArguments()[0], f.Name)) list.Add(item);
                        f.SetValue(c, list);
                    }
                }
            }
            finally { depth--; }
        }

        static Object Make(GameObject owner, Type t, string name)
        {
            if (t == typeof(GameObject)) return Named(owner, name).gameObject;
            if (typeof(Transform).IsAssignableFrom(t)) return Named(owner, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                var child = Named(owner, name).gameObject;
                return child.components.FirstOrDefault(x => t.IsInstanceOfType(x)) ?? AddBlank(child, t);
            }
            if (t.IsAbstract && t != typeof(Texture) && t != typeof(Object)) return null;
            return Asset(t == typeof(Object) ? typeof(Sprite) : t, name);
        }

        /// <summary>The elements of an array field: the children of a view object named as the field, else 10 blanks.</summary>
        static List<Object> Many(GameObject owner, Type t, string name)
        {
            var items = new List<Object>();
            var holder = Descendant(owner.transform, name);
            if (holder != null && (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)))
            {
                foreach (var child in holder.children)
                    items.Add(t == typeof(GameObject) ? child.gameObject : (Object)child.gameObject.GetComponent(t));
                return items;
            }
            for (int i = 0; i < ArrayLength; i++) items.Add(Make(owner, t, name + i));
            return items;
        }

        /// <summary>The view's object of that name below the owner, or a new blank child so named.</summary>
        static Transform Named(GameObject owner, string name) => Descendant(owner.transform, name) ?? Child(owner.transform, name);

        static Transform Descendant(Transform t, string name)
        {
            foreach (var c in t.children)
                if (c.gameObject.name == name) return c;
            foreach (var c in t.children)
            {
                var d = Descendant(c, name);
                if (d != null) return d;
            }
            return null;
        }

        /// <summary>Unity's serialized fields: public or [SerializeField], not static, const or [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }
    }

    /// <summary>Views: the plainest form of a prefab, one object a line, "name" or "name: Type, Type", two spaces a level.</summary>
    internal static class Views
    {
        internal static GameObject Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            GameObject root = null;
            var stack = new List<GameObject>();
            var types = new List<(GameObject, string[])>();
            foreach (var raw in File.ReadAllLines(file))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int level = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string[] parts = raw.Trim().Split(new[] { ':' }, 2);
                string name = parts[0].Trim();
                bool inactive = name.EndsWith("(inactive)");
                if (inactive) name = name.Substring(0, name.Length - "(inactive)".Length).Trim();
                var go = new GameObject(name, true) { isBlank = true, activeSelfValue = !inactive };
                if (level == 0) root = go;
                else go.transform.SetParent(stack[level - 1].transform, false);
                if (stack.Count > level) stack.RemoveRange(level, stack.Count - level);
                stack.Add(go);
                types.Add((go, parts.Length > 1 ? parts[1].Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray() : new string[0]));
            }
            if (root == null) return null;
            string own = path.Split('/').Last();
            if (!types[0].Item2.Contains(own) && Blanks.FindType(own, typeof(Component)) != null)
                types[0] = (root, types[0].Item2.Append(own).ToArray());
            // Children's components first, so a parent's fields find them.
            for (int i = types.Count - 1; i >= 0; i--)
                foreach (var name in types[i].Item2)
                {
                    var t = Blanks.FindType(name, typeof(Component));
                    if (t == null) Debug.LogError("view " + path + ": no component type " + name);
                    else Blanks.AddBlank(types[i].Item1, t);
                }
            // Toggles whose parent has a ToggleGroup belong to it, as tabs are laid out in Unity.
            foreach (var (go, _) in types)
            {
                var group = go.transform.parent?.gameObject.GetComponents<UI.ToggleGroup>().FirstOrDefault();
                if (group != null) foreach (var toggle in go.GetComponents<UI.Toggle>()) toggle.group = group;
            }
            return root;
        }
    }

    /// <summary>Instantiate: a deep copy of the object tree; references into the copied tree point at the copies.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original is GameObject go) return CloneTree(go, parent, worldPositionStays);
            if (original is Component c)
            {
                var copy = CloneTree(c.gameObject, parent, worldPositionStays);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            var o = (Object)Activator.CreateInstance(original.GetType(), true);
            foreach (var f in AllFields(original.GetType(), typeof(Object))) f.SetValue(o, CopyValue(f.GetValue(original)));
            o.name = original.name + "(Clone)";
            return o;
        }

        static GameObject CloneTree(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyObject(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Value is Component cc && !(cc is Transform))
                    foreach (var f in AllFields(cc.GetType(), typeof(Component))) f.SetValue(cc, Remap(f.GetValue(cc), map));
            Vector3 pos = original.transform.position;
            copy.transform.SetParent(parent, false);
            MarkScene(copy);
            if (parent == null) GameObject.roots.Add(copy.transform);
            if (worldPositionStays) copy.transform.position = pos;
            if (copy.activeInHierarchy) Messages.ActiveChanged(copy, true);
            return copy;
        }

        static void MarkScene(GameObject go)
        {
            go.isAsset = false;
            foreach (var c in go.transform.children) MarkScene(c.gameObject);
        }

        static GameObject CopyObject(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, true)
            {
                tag = original.tag,
                layer = original.layer,
                isBlank = original.isBlank,
                activeSelfValue = original.activeSelfValue
            };
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var f in AllFields(original.transform.GetType(), typeof(Component)))
                if (f.Name != "parentT" && f.Name != "children") f.SetValue(go.transform, f.GetValue(original.transform));
            foreach (var c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                var prev = GameObject.constructing;
                GameObject.constructing = go;
                Component nc;
                try { nc = (Component)Activator.CreateInstance(c.GetType(), true); }
                finally { GameObject.constructing = prev; }
                nc.gameObject = go;
                bool engine = c.GetType().Assembly == typeof(Object).Assembly;
                foreach (var f in engine ? AllFields(c.GetType(), typeof(Component)) : Blanks.Serialized(c.GetType()))
                    if (!(f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour)))
                        f.SetValue(nc, CopyValue(f.GetValue(c)));
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in original.transform.children)
            {
                var cc = CopyObject(child.gameObject, map);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static IEnumerable<FieldInfo> AllFields(Type type, Type stop)
        {
            for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || f.DeclaringType.Assembly == typeof(Object).Assembly) yield return f;
        }

        static object CopyValue(object v)
        {
            switch (v)
            {
                case null: return null;
                // A UnityEvent on a copy starts with no listeners here, whereas Unity's
                // Instantiate copies the event's persistent listeners set in the Inspector along
                // with its other serialized data.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a: return a.Clone();
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(x);
                    return nl;
                default: return v;
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object e && map.TryGetValue(e, out var me)) a.SetValue(me, i);
                    return a;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    for (int i = 0; i < l.Count; i++) if (l[i] is Object e && map.TryGetValue(e, out var me)) l[i] = me;
                    return l;
                default: return v;
            }
        }
    }
}
