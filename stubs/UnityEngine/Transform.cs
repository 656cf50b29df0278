// Stand-in for the Unity engine: Transform (hierarchy, Find/FindChild, positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Unscale(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 m;
                Vector3 s = lossyScale; Quaternion r = Quaternion.Inverse(rotation);
                m.c0 = Unscale(r * Vector3.right, s); m.c1 = Unscale(r * Vector3.up, s); m.c2 = Unscale(r * Vector3.forward, s);
                Vector3 t = InverseTransformPoint(Vector3.zero);
                m.c3 = new Vector4(t.x, t.y, t.z, 1);
                return m;
            }
        }
        static Vector3 Unscale(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (Transform t = p; t != null; t = t.m_parent) if (ReferenceEquals(t, this)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = m_go.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; localScale = p == null ? ws : Unscale(ws, p.lossyScale); }
            if (was != m_go.activeInHierarchy) m_go.Activate(!was);
        }

        public int childCount { get { return m_children.Count; } }
        public int GetChildCount() { return m_children.Count; }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
        /// a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public Transform FindChild(string name) { return Find(name); }
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.m_children) if (!c.m_destroyed && c.name == part) { found = c; break; }
                if (found == null)
                {
                    // On a placeholder object a missing child is made by Placeholders.Child
                    // instead of the search giving null as Unity's Find would.
                    if (!t.m_go.m_placeholder) return null;
                    found = Placeholders.Child(t, part, t.m_go.m_fillDepth);
                }
                t = found;
            }
            return t;
        }
    }
}
