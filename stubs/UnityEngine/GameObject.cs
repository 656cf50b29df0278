// Stand-in for the Unity engine: GameObject (active state, components, Find, SendMessage, placeholders).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> m_comps = new List<Component>();
        internal bool m_activeSelf = true, m_placeholder, m_inScene;
        internal int m_fillDepth;
        Transform m_transform;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            m_inScene = scene;
            m_transform = new Transform();
            m_transform.m_go = this;
            m_comps.Add(m_transform);
            if (scene) PlayerLoop.objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (GameObject g = this; ; g = g.m_transform.m_parent.m_go)
                {
                    if (!g.m_activeSelf || g.m_destroyed || !g.m_inScene) return false;
                    if (g.m_transform.m_parent == null) return true;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) Activate(!was);
        }

        internal void Activate(bool on)
        {
            foreach (Component c in m_comps.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).ActiveChanged(on);
            foreach (Transform ch in m_transform.m_children.ToArray())
                if (ch.m_go.m_activeSelf) ch.m_go.Activate(on);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return AddComponent(type, false); }
        // fill: a component that came with a missing prefab (GetComponent on a placeholder), not one that code adds
        Component AddComponent(Type type, bool fill)
        {
            if (type == typeof(Transform)) return m_transform;
            if (type.IsAbstract) { Debug.LogError("AddComponent: cannot add abstract type " + type.Name); return null; }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_comps.Add(c);
            if (fill) Placeholders.Fill(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && m_inScene)
            {
                PlayerLoop.behaviours.Add(b);
                if (activeInHierarchy) b.ActiveChanged(true);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            // On a placeholder object, a component that is not found is created here through
            // Placeholders and has its fields filled. Unity's GetComponent never adds a component:
            // it returns an existing one or null.
            if (!m_placeholder) return null;
            Type k = Placeholders.Concrete(type);
            return k == null ? null : AddComponent(k, true);
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_comps) if (!c.m_destroyed && c.GetType().Name == type) return c;
            if (!m_placeholder) return null;
            Type k = Placeholders.TypeByName(type);
            return k == null ? null : AddComponent(k, true);
        }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in m_comps) if (!c.m_destroyed && c is T) r.Add((T)(object)c);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            if (all.Length > 0) return all[0];
            return m_placeholder ? GetComponent<T>() : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> r = new List<T>();
            Collect(r, includeInactive);
            return r.ToArray();
        }
        void Collect<T>(List<T> r, bool inactive)
        {
            if (!inactive && !activeInHierarchy) return;
            foreach (Component c in m_comps) if (!c.m_destroyed && c is T) r.Add((T)(object)c);
            foreach (Transform ch in m_transform.m_children) ch.m_go.Collect(r, inactive);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SendMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }
        void Send(string methodName, bool hasArg, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in m_comps.ToArray())
                if (c is MonoBehaviour && !c.m_destroyed) found |= PlayerLoop.Message((MonoBehaviour)c, methodName, hasArg, value);
            // A missing receiver on a placeholder object logs nothing here. Unity logs an error
            // for any object when RequireReceiver is set and no receiver is found.
            if (!found && options == SendMessageOptions.RequireReceiver && !m_placeholder)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject g in PlayerLoop.objects)
            {
                if (g.m_destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.m_transform;
                int i = parts.Length - 2;
                for (; i >= 0 && parts[i].Length > 0; i--)
                {
                    t = t.m_parent;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i >= 0 && parts[i].Length > 0) continue;
                if (rooted && t.m_parent != null) continue;
                return g;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            bool active = activeInHierarchy;
            foreach (Transform ch in m_transform.m_children.ToArray()) ch.m_go.DestroyNow();
            foreach (Component c in m_comps.ToArray()) c.Teardown(active);
            m_destroyed = true;
            if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
            m_transform.m_parent = null;
        }
    }

    static class Placeholders
    {
        static Dictionary<string, Type> byName = new Dictionary<string, Type>();

        public static Type Concrete(Type t)
        {
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || !typeof(Component).IsAssignableFrom(t)) return null;
            return t;
        }

        public static Type TypeByName(string name)
        {
            Type t;
            if (byName.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                    if (x != null && (x.Name == name || x.FullName == name) && Concrete(x) != null) { t = x; break; }
                if (t != null) break;
            }
            return byName[name] = t;
        }

        public static Transform Child(Transform parent, string name, int depth)
        {
            foreach (Transform c in parent.m_children) if (!c.m_destroyed && c.name == name) return c;
            GameObject g = new GameObject(name, parent.m_go.m_inScene);
            g.m_placeholder = true;
            g.m_fillDepth = depth;
            g.transform.SetParent(parent, false);
            return g.transform;
        }

        static Component Above(Transform t, Type ft)
        {
            for (; t != null; t = t.m_parent)
                foreach (Component k in t.m_go.m_comps) if (!k.m_destroyed && ft.IsInstanceOfType(k)) return k;
            return null;
        }

        // what a prefab would have wired: public object fields, strings, arrays and lists of the game's own components
        public static void Fill(Component c)
        {
            int depth = c.m_go.m_fillDepth;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Assembly a = f.DeclaringType.Assembly;
                if (a == typeof(Object).Assembly || a.GetName().Name == "Plugins" || f.IsInitOnly || f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || ft == typeof(AnimationCurve)
                    || ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.Assembly == a && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft.Assembly == a && Above(c.transform.parent, ft) != null) f.SetValue(c, Above(c.transform.parent, ft));   // the screen above it
                else if (depth < 3 && (ft == typeof(GameObject) || Concrete(ft) != null || ft == typeof(Transform)))
                {
                    Transform t = Child(c.transform, f.Name, depth + 1);
                    f.SetValue(c, ft == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(ft));
                }
            }
        }
    }
}
