// Stand-in for Unity's engine: AndroidJavaObject, AndroidJavaClass and AndroidJavaRunnable, the
// bridge to the Java side. There is no Java here: each call is handed, by Java class name and
// method name, to a small C# replacement for that plug-in (stubs/AndroidPlugins/), whose methods
// carry the Java names. An unknown class or method logs a warning and answers the type's default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AndroidPlugins;

namespace UnityEngine
{
    /// <summary>Java's Runnable: runOnUiThread runs it.</summary>
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        /// <summary>The replacement of each Java class that the code names.</summary>
        static readonly Dictionary<string, Type> plugins = new Dictionary<string, Type>
        {
            { UnityPlayer.JavaClass, typeof(UnityPlayer) },
            { UnityPlayer.ActivityClass, typeof(UnityPlayer.Activity) },
            { UnityPlayer.ContextClass, typeof(UnityPlayer.Context) },
            { HardwareUtil.JavaClass, typeof(HardwareUtil) },
            { PurchaseManager.JavaClass, typeof(PurchaseManager) },
            { AdManager.JavaClass, typeof(AdManager) },
            { BannerManager.JavaClass, typeof(BannerManager) },
            { GPSPlugin.JavaClass, typeof(GPSPlugin) },
            { ImagePicker.JavaClass, typeof(ImagePicker) },
            { NetworkUtil.JavaClass, typeof(NetworkUtil) },
            { OKUIPlugin.JavaClass, typeof(OKUIPlugin) },
        };

        readonly string className;
        /// <summary>The replacement's instance behind a Java object; null for a class.</summary>
        readonly object instance;

        internal AndroidJavaObject(string className, object instance)
        {
            this.className = className;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke<object>(false, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Invoke<T>(false, methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke<object>(true, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Invoke<T>(true, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            Type type = Plugin();
            if (type == null) return default(T);
            PropertyInfo p = type.GetProperty(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            FieldInfo f = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // A C# property counts here as well as a field; Unity reads only a Java static field.
            if (p == null && f == null)
            {
                Debug.LogWarning("AndroidJavaObject: no static field " + fieldName + " in " + className);
                return default(T);
            }
            return Result<T>(p != null ? p.GetValue(null) : f.GetValue(null));
        }

        Type Plugin()
        {
            Type type;
            if (className != null && plugins.TryGetValue(className, out type)) return type;
            Debug.LogWarning("AndroidJavaObject: no Java class " + className);
            return null;
        }

        T Invoke<T>(bool isStatic, string methodName, object[] args)
        {
            Type type = Plugin();
            if (type == null) return default(T);
            if (args == null) args = new object[0];
            BindingFlags flags = (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // Only the method name and the argument count pick the method here, and the first
            // match wins; Unity picks a Java overload by the signature built from the argument
            // types.
            MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            // A missing class or method, or an instance call on a class, logs a warning and gives
            // T's default in this stub; Unity throws an AndroidJavaException instead.
            if (method == null || (!isStatic && instance == null))
            {
                Debug.LogWarning("AndroidJavaObject: no " + (isStatic ? "static " : "") + "method " + methodName + " with " + args.Length + " arguments in " + className);
                return default(T);
            }
            ParameterInfo[] ps = method.GetParameters();
            object[] converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++) converted[i] = Engine.ConvertArg(args[i], ps[i].ParameterType);
            try
            {
                return Result<T>(method.Invoke(isStatic ? null : instance, converted));
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>The Java answer as T: a replacement's object comes back wrapped as a Java object.</summary>
        static T Result<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T) return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                string name = plugins.FirstOrDefault(kv => kv.Value == value.GetType()).Key;
                return (T)(object)new AndroidJavaObject(name, value);
            }
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null) { }
    }
}
