// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI) and the device
// behind it: no Java runs; calls are recorded, and the display answers fixed metrics. It also holds the
// empty UnityEngine.UI namespace that EndingManager imports.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made through the bridge, as "Class.method", for the host to show.</summary>
        public static readonly List<string> Calls = new List<string>();

        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Get<T>(string fieldName) { return fields.TryGetValue(fieldName, out var v) ? (T)v : default(T); }

        public T Call<T>(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
            if (methodName == "getWindowManager") return (T)(object)new AndroidJavaObject("android.view.WindowManager");
            if (methodName == "getDefaultDisplay") return (T)(object)new AndroidJavaObject("android.view.Display");
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
            if (className == "android.view.Display" && methodName == "getMetrics" && args.Length == 1 && args[0] is AndroidJavaObject dm)
            {
                dm.fields["densityDpi"] = 320;
                dm.fields["widthPixels"] = Screen.width;
                dm.fields["heightPixels"] = Screen.height;
                dm.fields["xdpi"] = 320f;
                dm.fields["ydpi"] = 320f;
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Calls.Add(className + "." + methodName);
            Console.WriteLine("[android] " + className + "." + methodName);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A namespace exists in an assembly only through a type: EndingManager imports it and uses nothing.</summary>
    public static class NamespaceMarker { }
}
