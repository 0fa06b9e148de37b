// Stand-in for Unity's legacy networking (UnityEngine.NetworkView, RPCMode, NetworkPlayer): with no
// connection an RPC goes nowhere.
namespace UnityEngine {
    public enum RPCMode {
        Server
    }

    public struct NetworkPlayer {
    }

    public class NetworkView : Behaviour {
        public void RPC(string name, RPCMode mode, params object[] args) {
        }

        public void RPC(string name, NetworkPlayer target, params object[] args) {
        }
    }
}
