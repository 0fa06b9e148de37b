// Stand-in for Unity's Android bridge (UnityEngine.AndroidJNI): there is no Java VM; calls are recorded.
using System;

namespace UnityEngine {
    public static class AndroidJNI {
        public static int AttachCurrentThread() {
            AndroidJavaObject.Record("AndroidJNI.AttachCurrentThread");
            return 0;
        }

        public static int PushLocalFrame(int capacity) {
            AndroidJavaObject.Record("AndroidJNI.PushLocalFrame " + capacity);
            return 0;
        }

        public static IntPtr PopLocalFrame(IntPtr result) {
            AndroidJavaObject.Record("AndroidJNI.PopLocalFrame");
            return IntPtr.Zero;
        }
    }
}
