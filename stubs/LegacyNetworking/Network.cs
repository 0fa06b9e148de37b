// Stand-in for Unity's legacy networking (UnityEngine.Network): never connected; time is the game clock.
namespace UnityEngine {
    public static class Network {
        public static double time {
            get { return Time.realtimeSinceStartup; }
        }

        public static bool isClient {
            get { return false; }
        }
    }
}
