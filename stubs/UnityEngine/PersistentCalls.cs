// Stand-in for the calls a UnityEvent keeps from the inspector (a button's On Click list); a layout gives them as [@Object/Path:Method, ...].
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal GameObject m_Target;
        [SerializeField] internal string m_MethodName;
    }

    public abstract partial class UnityEventBase
    {
        [SerializeField] internal PersistentCall[] m_PersistentCalls = new PersistentCall[0];

        /// <summary>Calls each kept method, with no arguments, on the first component of its object that has it.</summary>
        void InvokePersistent()
        {
            foreach (var call in m_PersistentCalls)
            {
                if (call.m_Target == null) continue;
                // Unity binds each call to one target object and can pass an argument; here the
                // target is a GameObject, and the first MonoBehaviour with a parameterless method
                // of that name runs.
                foreach (var c in call.m_Target.GetComponents<MonoBehaviour>())
                {
                    var m = c.GetType().GetMethod(call.m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    try { m.Invoke(c, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                    break;
                }
            }
        }

        internal static object FromLayout(Type type, List<string> calls, Func<string, Type, object> reference)
        {
            var e = (UnityEventBase)Activator.CreateInstance(type);
            var list = new List<PersistentCall>();
            foreach (var call in calls)
            {
                int colon = call.LastIndexOf(':');
                if (!call.StartsWith("@") || colon < 0) throw new FormatException("a call is @Object/Path:Method, got " + call);
                list.Add(new PersistentCall { m_Target = (GameObject)reference(call.Substring(1, colon - 1), typeof(GameObject)), m_MethodName = call.Substring(colon + 1) });
            }
            e.m_PersistentCalls = list.ToArray();
            return e;
        }
    }
}
