// Part of the stand-in for the engine (see shared/ENGINE.md): message methods (Awake, Update, OnTriggerEnter,
// ...) found by name, public or not, and cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_Cache.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) { found = m; break; }
            s_Cache[(type, name)] = found;
            return found;
        }

        internal static bool Has(object target, string name) { return Find(target.GetType(), name) != null; }

        // Calls the message if the target has it; an exception is reported, as the engine logs it, and the frame goes on.
        internal static object Call(object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return null;
            try { return m.Invoke(target, ps.Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException ?? e, target as Object, name); }
            return null;
        }

        // GameObject.SendMessage: every MonoBehaviour of an active object that has the method.
        internal static void Send(GameObject go, string name, object arg)
        {
            if (!go || !go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed || !Has(c, name)) continue;
                received = true;
                Call(c, name, arg);
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
