// Part of the stand-in for the engine (see shared/ENGINE.md): Instantiate. The whole hierarchy is copied;
// each component is made anew, then receives the original's serialized fields; references to objects
// inside the copied hierarchy point at their copies, others stay as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) so.Wake();
                return copy;
            }

            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
            root.name = src.name + "(Clone)";
            root.m_Transform.m_LocalPosition = hasPose ? position : src.m_Transform.position;
            root.m_Transform.m_LocalRotation = hasPose ? rotation : src.m_Transform.rotation;
            root.m_Transform.m_LocalScale = src.m_Transform.m_LocalScale;
            root.SetActive(src.m_ActiveSelf);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            // The copy's root starts inactive, so nothing wakes before every field is in place.
            GameObject go = new GameObject(src.name, parent != null && src.m_ActiveSelf, src.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, go.m_Transform));
            if (parent != null) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
            go.m_Transform.m_LocalPosition = src.m_Transform.m_LocalPosition;
            go.m_Transform.m_LocalRotation = src.m_Transform.m_LocalRotation;
            go.m_Transform.m_LocalScale = src.m_Transform.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.m_Transform.m_Children)
                if (!child.m_Destroyed) CloneTree(child.m_GameObject, go.m_Transform, map, pairs);
            return go;
        }

        // Public and [SerializeField] instance fields, inherited ones included; not static, const, readonly,
        // [NonSerialized] or compiler-made, and only of types the engine serializes.
        private static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            return s_Fields[type] = list.ToArray();
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEvent).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Any non-generic struct passes here, including a user struct without [Serializable],
            // which Unity does not serialize and so would not copy.
            if (t.IsValueType) return !t.IsGenericType;
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = v.GetType();
            // A struct is copied whole, so an object reference inside it still points at the
            // original even when that object was cloned, while Unity points such a reference at
            // the copy.
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth >= 10) return null;
            object obj = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            if (v is UnityEvent ev)
            {
                UnityEvent evCopy = (UnityEvent)obj;
                evCopy.m_Calls.Clear();
                foreach (UnityAction call in ev.m_Calls) evCopy.m_Calls.Add(Rebind(call, map));
            }
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }

        // A listener on an object inside the copied hierarchy calls the copy instead.
        private static UnityAction Rebind(UnityAction call, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate d in call.GetInvocationList())
            {
                Delegate one = d;
                if (d.Target is Object target && map.TryGetValue(target, out Object copy))
                    one = Delegate.CreateDelegate(typeof(UnityAction), copy, d.Method);
                result = Delegate.Combine(result, one);
            }
            return (UnityAction)result;
        }
    }
}
