// Stand-in for Mirror, the engine's networking library: one server and one client in this
// process, as its host mode runs them. Messages are handed over at once; a [Command] runs on the
// server's copy of the object, which in host mode is the same object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public interface NetworkMessage { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    public class SyncDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer => NetworkServer.active;
        public bool isLocalPlayer => NetworkClient.localPlayer == gameObject;
    }

    /// <summary>
    /// The server's end of the client's connection.
    /// </summary>
    public class NetworkConnectionToClient
    {
        public object authenticationData;

        public void Send<T>(T message) where T : struct, NetworkMessage => NetworkClient.Receive(message);
    }

    public static class NetworkServer
    {
        public static bool active { get; private set; }
        static readonly Dictionary<Type, Action<NetworkConnectionToClient, object>> handlers = new Dictionary<Type, Action<NetworkConnectionToClient, object>>();
        internal static NetworkConnectionToClient localConnection;

        public static void Listen(int maxConnections) => active = true;

        public static void Shutdown()
        {
            active = false;
            handlers.Clear();
            localConnection = null;
        }

        public static void RegisterHandler<T>(Action<NetworkConnectionToClient, T> handler) where T : struct, NetworkMessage =>
            handlers[typeof(T)] = (conn, msg) => handler(conn, (T)msg);

        internal static void Receive<T>(T message)
        {
            if (handlers.TryGetValue(typeof(T), out var handler)) handler(localConnection, message);
            else Debug.LogWarning("Server: no handler for " + typeof(T).Name);
        }

        /// <summary>
        /// Makes the object the connection's player; on the host's own connection it is the local
        /// player.
        /// </summary>
        public static bool AddPlayerForConnection(NetworkConnectionToClient conn, GameObject player)
        {
            if (conn == localConnection) NetworkClient.localPlayer = player;
            return true;
        }
    }

    public static class NetworkClient
    {
        public static bool active { get; private set; }
        public static bool isConnecting => false;
        public static GameObject localPlayer;
        static readonly Dictionary<Type, Action<object>> handlers = new Dictionary<Type, Action<object>>();

        public static void RegisterHandler<T>(Action<T> handler) where T : struct, NetworkMessage =>
            handlers[typeof(T)] = msg => handler((T)msg);

        public static void Send<T>(T message) where T : struct, NetworkMessage
        {
            if (active) NetworkServer.Receive(message);
        }

        internal static void Receive<T>(T message)
        {
            if (active && handlers.TryGetValue(typeof(T), out var handler)) handler(message);
        }

        /// <summary>
        /// Connects to the server in this process; with no server running the client stays inactive.
        /// </summary>
        internal static bool Connect()
        {
            if (!NetworkServer.active) return false;
            active = true;
            NetworkServer.localConnection = new NetworkConnectionToClient();
            return true;
        }

        public static void Shutdown()
        {
            active = false;
            localPlayer = null;
            handlers.Clear();
            NetworkServer.localConnection = null;
        }
    }

    public abstract class NetworkAuthenticator : MonoBehaviour
    {
        public virtual void OnStartClient() { }
        public abstract void OnClientAuthenticate();
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Connects when the server is running and hands the connection to the authenticator on
        /// this object.
        /// </summary>
        public void StartClient()
        {
            if (!NetworkClient.Connect())
            {
                Debug.LogWarning("Client could not connect: no server is running.");
                return;
            }
            var authenticator = GetComponent<NetworkAuthenticator>();
            if (authenticator != null)
            {
                authenticator.OnStartClient();
                authenticator.OnClientAuthenticate();
            }
        }

        public void StopClient() => NetworkClient.Shutdown();
    }
}
