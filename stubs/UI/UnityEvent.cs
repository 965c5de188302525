// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime
// listeners and the persistent ones a scene or prefab saves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<System.Delegate> listeners = new List<System.Delegate>();
        internal readonly List<System.Delegate> persistent = new List<System.Delegate>();
        /// <summary>Removes the runtime listeners; the persistent ones stay, as in Unity.</summary>
        public void RemoveAllListeners() => listeners.Clear();
        /// <summary>Persistent listeners first, then the runtime ones, as in Unity.</summary>
        internal System.Delegate[] Snapshot() => persistent.Concat(listeners).ToArray();

        /// <summary>A copy for Instantiate: the persistent listeners only, each on its target as
        /// remapped (an object inside the copied tree becomes its copy).</summary>
        internal UnityEventBase Copy(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var d in persistent) copy.persistent.Add(Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method));
            return copy;
        }
    }

    /// <summary>Listeners run in the order they were added; an exception in one goes to the caller, as in Unity.</summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.RemoveAll(d => d.Equals(call));
        public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
        /// <summary>The host's side: a listener saved with the scene or prefab (a method of one of
        /// its objects), as the Inspector sets it.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.RemoveAll(d => d.Equals(call));
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }
}
