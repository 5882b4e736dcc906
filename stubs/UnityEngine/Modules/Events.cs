// Stand-in for Unity's UnityEngine.Events (no Unity here): UnityAction delegates and UnityEvents that call their
// persistent listeners (set in code by a scene builder, as the Inspector would) and then the runtime ones, in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        public abstract int GetPersistentEventCount();
        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Persistent listeners are plain delegates held in memory, unlike Unity, which stores each
        /// one as a serialized target-and-method entry.
        /// </summary>
        List<UnityAction> persistentCalls = new List<UnityAction>();
        [NonSerialized] List<UnityAction> runtimeCalls = new List<UnityAction>();

        /// <summary>What the Inspector's event list holds; a scene builder adds these in code.</summary>
        public void AddPersistentListener(UnityAction call) => persistentCalls.Add(call);
        public override int GetPersistentEventCount() => persistentCalls.Count;

        public void AddListener(UnityAction call) => (runtimeCalls ??= new List<UnityAction>()).Add(call);
        public void RemoveListener(UnityAction call) => runtimeCalls?.RemoveAll(c => c == call);
        /// <summary>Removes the listeners added in code; persistent ones stay, as in Unity.</summary>
        public override void RemoveAllListeners() => runtimeCalls?.Clear();

        public void Invoke()
        {
            foreach (var c in persistentCalls.ToArray()) c();
            if (runtimeCalls != null) foreach (var c in runtimeCalls.ToArray()) c();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> persistentCalls = new List<UnityAction<T0>>();
        [NonSerialized] List<UnityAction<T0>> runtimeCalls = new List<UnityAction<T0>>();

        public void AddPersistentListener(UnityAction<T0> call) => persistentCalls.Add(call);
        public override int GetPersistentEventCount() => persistentCalls.Count;

        public void AddListener(UnityAction<T0> call) => (runtimeCalls ??= new List<UnityAction<T0>>()).Add(call);
        public void RemoveListener(UnityAction<T0> call) => runtimeCalls?.RemoveAll(c => c == call);
        public override void RemoveAllListeners() => runtimeCalls?.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (var c in persistentCalls.ToArray()) c(arg0);
            if (runtimeCalls != null) foreach (var c in runtimeCalls.ToArray()) c(arg0);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        List<UnityAction<T0, T1>> persistentCalls = new List<UnityAction<T0, T1>>();
        [NonSerialized] List<UnityAction<T0, T1>> runtimeCalls = new List<UnityAction<T0, T1>>();

        public void AddPersistentListener(UnityAction<T0, T1> call) => persistentCalls.Add(call);
        public override int GetPersistentEventCount() => persistentCalls.Count;

        public void AddListener(UnityAction<T0, T1> call) => (runtimeCalls ??= new List<UnityAction<T0, T1>>()).Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => runtimeCalls?.RemoveAll(c => c == call);
        public override void RemoveAllListeners() => runtimeCalls?.Clear();

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var c in persistentCalls.ToArray()) c(arg0, arg1);
            if (runtimeCalls != null) foreach (var c in runtimeCalls.ToArray()) c(arg0, arg1);
        }
    }
}
