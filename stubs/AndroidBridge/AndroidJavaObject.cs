// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject): there is no Java VM; every call
// is recorded in Calls and does nothing. A call asking for an object gets an empty one, so chains of
// calls go on; any other value is the type's default.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class AndroidJavaObject : IDisposable {
        public static readonly List<string> Calls = new List<string>();

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
            Record("new " + className, args);
        }

        internal static void Record(string call, params object[] args) {
            Calls.Add(args == null || args.Length == 0 ? call : call + " (" + string.Join(", ", args) + ")");
        }

        protected T Answer<T>(string call, object[] args) {
            Record(className + "." + call, args);
            if (typeof(T) == typeof(AndroidJavaObject)) {
                return (T)(object)new AndroidJavaObject("<" + className + "." + call + ">");
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args) {
            Record(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args) {
            return Answer<T>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args) {
            return Answer<T>(methodName, args);
        }

        public T Get<T>(string fieldName) {
            return Answer<T>(fieldName, null);
        }

        public T GetStatic<T>(string fieldName) {
            return Answer<T>(fieldName, null);
        }

        public void Dispose() {
        }
    }
}
