// Stand-in for Unity's legacy networking (UnityEngine.NetworkMessageInfo, RPCAttribute): what an RPC
// receives about its sender, and the attribute marking RPC methods.
using System;

namespace UnityEngine {
    public struct NetworkMessageInfo {
        public NetworkPlayer sender;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute {
    }
}
