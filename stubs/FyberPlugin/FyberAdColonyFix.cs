// Stand-in for the Fyber AdColony adapter helper (FyberPlugin.FyberAdColonyFix): the Android
// lifecycle hooks do nothing.
namespace FyberPlugin {
    public static class FyberAdColonyFix {
        public static void AndroidInitializePlugin() {
        }

        public static void AndroidPause() {
        }

        public static void AndroidResume() {
        }
    }
}
