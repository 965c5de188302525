// Stand-in for UNet's NetworkIdentity, NetworkBehaviour, NetworkAnimator and the [Command]/[ClientRpc]
// attributes: the flags are set when NetworkManager spawns the player here; commands and RPCs are plain local calls.
using System;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Only the player that the NetworkManager here spawns gets a netId and these flags; any other
    /// object keeps the empty id 0 and all flags false, whereas UNet gives an id to every networked
    /// object that the server spawns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)] public sealed class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ClientRpcAttribute : Attribute { }

    public struct NetworkInstanceId
    {
        readonly uint value;
        public NetworkInstanceId(uint value) { this.value = value; }
        public uint Value => value;
        public bool IsEmpty() => value == 0;
        public override string ToString() => value.ToString();
    }

    [DisallowMultipleComponent]
    public sealed class NetworkIdentity : MonoBehaviour
    {
        bool server;
        public bool isServer { get => server && NetworkServer.active; internal set => server = value; }
        public bool isClient { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public bool hasAuthority { get; internal set; }
        public NetworkInstanceId netId { get; internal set; }
    }

    [RequireComponent(typeof(NetworkIdentity))]
    public class NetworkBehaviour : MonoBehaviour
    {
        NetworkIdentity view => GetComponent<NetworkIdentity>();
        public bool isServer => view is NetworkIdentity v && v && v.isServer;
        public bool isClient => view is NetworkIdentity v && v && v.isClient;
        public bool isLocalPlayer => view is NetworkIdentity v && v && v.isLocalPlayer;
        public bool hasAuthority => view is NetworkIdentity v && v && v.hasAuthority;
        public NetworkInstanceId netId => view is NetworkIdentity v && v ? v.netId : default;

        public virtual void OnStartServer() { }
        public virtual void PreStartClient() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }
    }

    /// <summary>Keeps which animator parameters are sent automatically; with one process there is nothing to send.</summary>
    public class NetworkAnimator : NetworkBehaviour
    {
        [SerializeField] Animator m_Animator;
        [SerializeField] uint m_ParameterSendBits;
        public Animator animator { get => m_Animator; set => m_Animator = value; }
        public void SetParameterAutoSend(int index, bool value)
        {
            if (value) m_ParameterSendBits |= 1u << index;
            else m_ParameterSendBits &= ~(1u << index);
        }
        public bool GetParameterAutoSend(int index) => (m_ParameterSendBits & (1u << index)) != 0;
    }
}
