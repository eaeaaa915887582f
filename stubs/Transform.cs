// Stand-in for UnityEngine's Transform: the hierarchy (ordered children, parent, Find, GetChild) and a simple
// placement: world position = parent's world position + localPosition (rotation and scale are kept, not applied).
namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly System.Collections.Generic.List<Transform> m_Children = new System.Collections.Generic.List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
            set => m_LocalPosition = m_Parent == null ? value : value - m_Parent.position;
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public Transform parent { get => m_Parent; set => Engine.Reparent(this, value, true); }
        public void SetParent(Transform parent) => Engine.Reparent(this, parent, true);

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                var next = (Transform)null;
                foreach (var c in t.m_Children) if (c.gameObject.m_Name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetAsLastSibling()
        {
            // A root transform is left in place here, whereas Unity reorders it among the scene's
            // root objects.
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        /// <summary>
        /// This stub moves along the world axes, whereas Unity's default Space.Self moves along the
        /// transform's own rotated axes.
        /// </summary>
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }
}
