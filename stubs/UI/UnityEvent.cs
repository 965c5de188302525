// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<System.Delegate> listeners = new List<System.Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
        internal System.Delegate[] Snapshot() => listeners.ToArray();
    }

    /// <summary>Listeners run in the order they were added; an exception in one goes to the caller, as in Unity.</summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.RemoveAll(d => d.Equals(call));
        public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.RemoveAll(d => d.Equals(call));
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }
}
