// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return (object)m_go == null ? null : m_go.transform; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }

        public Animation animation { get { return m_go.animation; } }
        public Collider collider { get { return m_go.collider; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public ParticleSystem particleSystem { get { return m_go.particleSystem; } }
        public Camera camera { get { return m_go.camera; } }

        internal virtual void ResetClone() { }
        internal virtual void Teardown(bool wasActive) { m_destroyed = true; }
        internal override void DestroyNow()
        {
            // A Transform is silently left in place here; Unity refuses to destroy a Transform
            // component and logs an error.
            if (m_destroyed || this is Transform) return;
            Teardown((object)m_go != null && m_go.activeInHierarchy);
            if ((object)m_go != null) m_go.m_comps.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.m_awoken && !m_destroyed && m_go.activeInHierarchy) PlayerLoop.Message(b, value ? "OnEnable" : "OnDisable", false, null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;
        internal List<Coroutine> m_routines = new List<Coroutine>();

        internal override void ResetClone() { m_awoken = m_started = false; m_routines = new List<Coroutine>(); }

        internal void ActiveChanged(bool on)
        {
            if (on)
            {
                if (!m_awoken) { m_awoken = true; PlayerLoop.Message(this, "Awake", false, null); }
                if (enabled && !m_destroyed && m_go.activeInHierarchy) PlayerLoop.Message(this, "OnEnable", false, null);
            }
            else
            {
                if (m_awoken && enabled) PlayerLoop.Message(this, "OnDisable", false, null);
                StopAllCoroutines();
            }
        }

        internal override void Teardown(bool wasActive)
        {
            if (m_destroyed) return;
            if (wasActive && m_awoken && enabled) PlayerLoop.Message(this, "OnDisable", false, null);
            StopAllCoroutines();
            if (m_awoken) PlayerLoop.Message(this, "OnDestroy", false, null);
            m_destroyed = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if ((object)m_go == null || !m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = this;
            co.first = routine;
            co.stack.Push(routine);
            m_routines.Add(co);
            PlayerLoop.Step(co);
            return co;
        }

        /// <summary>
        /// Only the name overload exists here; Unity can also stop a coroutine by its IEnumerator
        /// or Coroutine.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in m_routines.ToArray()) if (co.Name == methodName) co.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_routines.ToArray()) co.Stop();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame = -1;
        internal bool done;
        internal IEnumerator first;

        internal string Name
        {
            get
            {
                string n = first.GetType().Name; // compiler names iterators "<Method>d__N"
                int end = n.IndexOf('>');
                return n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n;
            }
        }
        internal void Stop() { done = true; stack.Clear(); owner.m_routines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This stub always reports a finished load with progress 1, unlike Unity, where both
        /// follow the actual loading.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }
}
