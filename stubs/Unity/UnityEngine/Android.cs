// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy) and
// UnityEngine.Android.Permission. A Java class is the C# class of the same full name in stubs/Unity/Android
// ("a.b.C$D" is the nested class D); calls go to it by reflection. Where the phone has no such class the call is
// logged and answers the default. Permission grants all.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object target;
        internal Type type;
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            type = FindClass(className);
            if (type == null)
            {
                Debug.Log("[android] no class " + className);
                return;
            }
            if (this is AndroidJavaClass) return;
            target = Host.Call(() => Activator.CreateInstance(type, Unwrap(args)), "new " + className);
        }

        internal AndroidJavaObject(object target)
        {
            this.target = target;
            type = target.GetType();
            className = type.FullName;
        }

        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
        static Type FindClass(string name)
        {
            if (classes.TryGetValue(name, out var t)) return t;
            string full = name.Replace('$', '+');
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full)).FirstOrDefault(x => x != null);
            return classes[name] = t;
        }

        static object[] Unwrap(object[] args) => args?.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray() ?? new object[0];

        static object Wrap(object value, Type want)
        {
            if (want == typeof(AndroidJavaObject)) return value == null ? null : value as AndroidJavaObject ?? new AndroidJavaObject(value);
            if (value == null) return want.IsValueType ? Activator.CreateInstance(want) : null;
            if (want.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, want);
        }

        object Invoke(string name, object[] args, bool isStatic, Type want)
        {
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            object[] a = Unwrap(args);
            // The first public method with this name and argument count is taken, so overloads
            // with the same count are not told apart by argument types, as Unity does through the
            // JNI signature.
            var m = type?.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == a.Length);
            if (m == null || (!isStatic && target == null))
            {
                Debug.Log("[android] " + className + "." + name + "(" + string.Join(", ", a) + ") is not on this phone");
                return want == null ? null : Wrap(null, want);
            }
            var p = m.GetParameters();
            for (int i = 0; i < a.Length; i++)
                if (a[i] != null && !p[i].ParameterType.IsInstanceOfType(a[i]) && a[i] is IConvertible) a[i] = Convert.ChangeType(a[i], p[i].ParameterType);
            // An exception thrown by the called class is logged and kept in Host.Errors, and the
            // call answers the default, where Unity throws an AndroidJavaException.
            object r = Host.Call(() => m.Invoke(isStatic ? null : target, a), className + "." + name);
            return want == null ? null : Wrap(r, want);
        }

        object GetMember(string name, bool isStatic, Type want)
        {
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            object owner = isStatic ? null : target;
            var f = type?.GetField(name, flags);
            if (f != null) return Wrap(f.GetValue(owner), want);
            var pr = type?.GetProperty(name, flags);
            if (pr != null) return Wrap(pr.GetValue(owner), want);
            Debug.Log("[android] " + className + "." + name + " is not on this phone");
            return Wrap(null, want);
        }

        void SetMember(string name, bool isStatic, object value)
        {
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            value = value is AndroidJavaObject j ? j.target : value;
            var f = type?.GetField(name, flags);
            if (f != null) f.SetValue(isStatic ? null : target, value);
            else type?.GetProperty(name, flags)?.SetValue(isStatic ? null : target, value);
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args, false, null);
        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args, false, typeof(T));
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args, true, null);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args, true, typeof(T));
        public T Get<T>(string fieldName) => (T)GetMember(fieldName, false, typeof(T));
        public T GetStatic<T>(string fieldName) => (T)GetMember(fieldName, true, typeof(T));
        public void Set<T>(string fieldName, T val) => SetMember(fieldName, false, val);
        /// <summary>
        /// Releases nothing; in Unity, Dispose frees the Java object's global reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object that a Java interface stands for; the Java side calls it back by method name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null)
            {
                // A missing handler only logs and answers null here; Unity throws an exception
                // naming the proxy method.
                Debug.Log("[android] " + javaInterface + "." + methodName + " has no handler");
                return null;
            }
            var p = m.GetParameters();
            args = args.Select((a, i) => p[i].ParameterType == typeof(AndroidJavaObject) && a != null && !(a is AndroidJavaObject) ? new AndroidJavaObject(a) : a).ToArray();
            var r = Host.Call(() => m.Invoke(this, args), javaInterface + "." + methodName);
            return r == null ? null : r as AndroidJavaObject ?? new AndroidJavaObject(r);
        }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        public static bool HasUserAuthorizedPermission(string permission) => true;
        /// <summary>
        /// Shows no dialog; on a device Unity asks the user through the system permission prompt.
        /// </summary>
        public static void RequestUserPermission(string permission) { }
    }
}
