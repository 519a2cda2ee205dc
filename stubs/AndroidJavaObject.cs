// Stand-in for the Android side and its LocalNotification plug-in: each Call prints
// "android: CLASS.METHOD(ARGS)".
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");
        }

        // No Java object stands behind the stand-in, so there is nothing to release.
        public void Dispose() { }
    }
}
