// Stand-in for the Unity engine: the frame loop (Start, Update, coroutines, LateUpdate, deferred Destroy) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<KeyValuePair<Object, float>> pending = new List<KeyValuePair<Object, float>>();
        static Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // exceptions thrown by game code in messages, updates and coroutines (logged and kept, as Unity goes on)
        public static List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;

        // every live object, for the player stand-in's screen print
        public static GameObject[] AllObjects() { return objects.ToArray(); }

        // an application message to every behaviour (OnApplicationPause, OnApplicationQuit), as the player sends it
        public static void SendToAll(string name, object arg)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.m_destroyed) Message(b, name, arg != null, arg);
        }

        /// <summary>
        /// One frame here runs Start, Update, coroutines, LateUpdate, end-of-frame coroutines and
        /// due destroys, with no FixedUpdate, physics or OnGUI step such as Unity's loop has.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            int frame = Time.frameCount;
            MonoBehaviour[] bs = behaviours.ToArray();
            foreach (MonoBehaviour b in bs)
                if (Runnable(b) && !b.m_started)
                {
                    b.m_started = true;
                    IEnumerator e = Call(b, "Start", false, null) as IEnumerator;
                    if (e != null) b.StartCoroutine(e);
                }
            foreach (MonoBehaviour b in bs) if (Runnable(b) && b.m_started) Call(b, "Update", false, null);
            Routines(frame, false);
            foreach (MonoBehaviour b in bs) if (Runnable(b) && b.m_started) Call(b, "LateUpdate", false, null);
            Routines(frame, true);
            foreach (KeyValuePair<Object, float> kv in pending.ToArray())
                if (kv.Value <= Time.time) { pending.Remove(kv); if (!Object.IsNull(kv.Key)) kv.Key.DestroyNow(); }
            behaviours.RemoveAll(b => b.m_destroyed);
            objects.RemoveAll(g => g.m_destroyed);
        }

        // destroys every object, forgets loaded resources and starts time again (for tests)
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.m_parent == null) g.DestroyNow();
            foreach (GameObject g in objects.ToArray()) g.DestroyNow();
            objects.Clear(); behaviours.Clear(); pending.Clear(); Errors.Clear();
            Resources.cache.Clear();
            QuitRequested = false;
            Time.Reset();
        }

        static bool Runnable(MonoBehaviour b) { return !b.m_destroyed && b.m_awoken && b.enabled && b.m_go.activeInHierarchy; }

        static void Routines(int frame, bool endOfFrame)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.m_destroyed || b.m_routines.Count == 0) continue;
                foreach (Coroutine co in b.m_routines.ToArray())
                    if (!co.done && (co.frame != frame || endOfFrame) && Ready(co, endOfFrame)) Step(co);
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.until;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            // Any other yield value, null included, resumes in the next frame's update pass; with
            // no fixed-update step here, a WaitForFixedUpdate gets no special timing as it does in
            // Unity.
            return true;
        }

        internal static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.Stop(); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.Stop();
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                co.wait = cur;
                if (cur is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)cur).m_seconds;
                return;
            }
        }

        internal static void QueueDestroy(Object o, float at)
        {
            foreach (KeyValuePair<Object, float> kv in pending) if (ReferenceEquals(kv.Key, o) && kv.Value <= at) return;
            pending.Add(new KeyValuePair<Object, float>(o, at));
        }

        // a message: the named instance method (public or not, own or inherited) with no or one parameter
        internal static bool Message(MonoBehaviour b, string name, bool hasArg, object arg)
        {
            MethodInfo m = Find(b.GetType(), name, hasArg);
            if (m == null) return false;
            Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            return true;
        }

        static object Call(MonoBehaviour b, string name, bool hasArg, object arg)
        {
            MethodInfo m = Find(b.GetType(), name, hasArg);
            return m == null ? null : Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                found = new MethodInfo[2];
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int n = mi.GetParameters().Length;
                        if (mi.Name == name && n < 2 && !mi.IsGenericMethodDefinition && found[n] == null) found[n] = mi;
                    }
                byName[name] = found;
            }
            return hasArg ? found[1] ?? found[0] : found[0];
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            // The step is taken as given, with no cap at Time.maximumDeltaTime as Unity applies,
            // so one long frame moves time by its full length.
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
    }
}
