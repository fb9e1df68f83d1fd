// Stand-in for the Unity engine: legacy networking (Network, NetworkView, RPCMode, RPC); one player, no peers.
using System;

namespace UnityEngine
{
    public enum RPCMode { Others = 1 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    public static class Network
    {
        public static bool isServer { get { return false; } }
        public static bool isClient { get { return false; } }
    }

    public sealed class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args) { }
    }
}
