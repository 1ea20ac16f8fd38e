// Part of the stand-in for the engine (see shared/ENGINE.md): Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject?.m_Transform; } }
        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awake, m_Live, m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines) co.m_Done = true;
            m_Coroutines.Clear();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Wait;
        private int m_WaitFrame;
        private double m_WaitUntil;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                if (m_Done) return false;
                if (m_Wait is AsyncOperation op) return op.isDone;
                if (m_Wait is Coroutine co) return co.m_Done;
                if (Time.frameCount <= m_WaitFrame) return false;
                if (m_Wait is WaitForSeconds) return Engine.s_Time + 1e-6 >= m_WaitUntil;
                return true;
            }
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e, m_Owner, "coroutine"); moved = false; m_Stack.Clear(); }
                if (!moved)
                {
                    if (m_Stack.Count > 0) m_Stack.Pop();
                    if (m_Stack.Count == 0) { m_Done = true; m_Owner.m_Coroutines.Remove(this); }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = cur;
                m_WaitFrame = Time.frameCount;
                if (cur is WaitForSeconds w) m_WaitUntil = Engine.s_Time + w.m_Seconds;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Progress here is a fixed 0.9 until the operation is done, then 1; Unity reports progress
        /// rising from 0 while loading.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0.9f; } }
    }
}
