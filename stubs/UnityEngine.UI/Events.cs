// Stand-in for UnityEngine.Events: UnityEvent keeps the persistent calls a scene or prefab wires
// (target object, method name, argument; cloned and re-pointed by Instantiate) and the runtime
// listeners added in code, and Invoke calls both, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        /// <summary>Wires a call as the inspector would: a method of target, by name, with an optional fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null, bool hasArgument = false) =>
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = hasArgument || argument != null });

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (PersistentCall call in persistentCalls.ToList())
            {
                if (call.target == null) continue;
                object[] args = call.hasArgument ? new[] { call.argument } : dynamicArgs;
                MethodInfo[] named = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == call.methodName).ToArray();
                MethodInfo m = named.FirstOrDefault(x => x.GetParameters().Length == args.Length && (args.Length == 0 || x.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                    ?? named.FirstOrDefault(x => x.GetParameters().Length == args.Length)
                    ?? call.target.GetType().GetProperty(call.methodName)?.GetSetMethod();
                if (m == null && !call.hasArgument && (m = named.FirstOrDefault(x => x.GetParameters().Length == 0)) != null) args = new object[0];
                if (m == null) { Debug.LogError($"Missing method {call.methodName} on {call.target.name}"); continue; }
                try { m.Invoke(call.target, args); }
                catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction a in listeners.ToList()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in listeners.ToList()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scene's UI event system; touches are not read, buttons are pressed by the host's commands.</summary>
    public class EventSystem : MonoBehaviour { }
}
