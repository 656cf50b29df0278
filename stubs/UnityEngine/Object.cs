// Stand-in for the Unity engine: Object (names, Destroy, Instantiate, destroyed-equals-null), ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name = "";

        public string name
        {
            get { Component c = this as Component; return c != null && (object)c.m_go != null ? c.m_go.name : m_name; }
            set { Component c = this as Component; if (c != null && (object)c.m_go != null) c.m_go.name = value; else m_name = value; }
        }

        internal static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { if (!IsNull(o)) PlayerLoop.QueueDestroy(o, Time.time + t); }
        public static void DestroyImmediate(Object o) { if (!IsNull(o)) o.DestroyNow(); }
        internal virtual void DestroyNow() { m_destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject g = (GameObject)Instantiate(c.gameObject);
                return g.GetComponent(c.GetType());
            }
            if (!(original is GameObject))
            {
                // Only a shallow MemberwiseClone is made, so arrays, lists and other reference
                // fields stay shared with the original. Unity's Instantiate copies the object's
                // serialized data instead.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(src, null, map);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (!(kv.Value is Component) || kv.Value is Transform) continue;
                for (Type t = kv.Value.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(kv.Value);
                        if (v is Object) f.SetValue(kv.Value, Remap((Object)v, map));
                        else if (f.IsPublic && (v is Array || v is IList && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                        {
                            IList list = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(f.FieldType, v);
                            for (int i = 0; i < list.Count; i++) if (list[i] is Object) list[i] = Remap((Object)list[i], map);
                            f.SetValue(kv.Value, list);
                        }
                    }
            }
            clone.Activate(clone.activeInHierarchy);
            return clone;
        }

        static Object Remap(Object v, Dictionary<Object, Object> map) { Object to; return map.TryGetValue(v, out to) ? to : v; }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, true);
            g.m_activeSelf = src.m_activeSelf; g.m_placeholder = src.m_placeholder; g.m_fillDepth = src.m_fillDepth; g.layer = src.layer; g.tag = src.tag;
            Transform t = g.transform, s = src.transform;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            map[src] = g; map[s] = t;
            foreach (Component c in src.m_comps)
            {
                if (c is Transform) continue;
                Component k = (Component)c.MemberwiseClone();
                k.m_go = g; k.ResetClone();
                g.m_comps.Add(k); map[c] = k;
                if (k is MonoBehaviour) PlayerLoop.behaviours.Add((MonoBehaviour)k);
            }
            foreach (Transform ch in s.m_children.ToArray()) CloneTree(ch.gameObject, t, map);
            return g;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object. Unity's CreateInstance also calls Awake and OnEnable on the
        /// new instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }
}
