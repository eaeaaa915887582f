// Stand-in for UnityEngine's GameObject: name, tag, active state, its components (Transform first),
// AddComponent/GetComponent*, static Find by name or a/b/c path, and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_IsAsset, m_DontDestroy;
        internal string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_Name = name;
            Engine.s_GameObjects.Add(this);
            m_Transform = new Transform();
            Attach(m_Transform);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.s_Components.Add(c);
        }

        internal bool IsAsset => m_IsAsset || (m_Transform.m_Parent != null && m_Transform.m_Parent.gameObject.IsAsset);

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool CompareTag(string tag) => m_Tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            var all = new List<T>();
            if (activeInHierarchy) Collect(this, all, true);
            return all.Count > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var all = new List<T>();
            if (activeInHierarchy) Collect(this, all, false);
            return all.ToArray();
        }

        static bool Collect<T>(GameObject go, List<T> into, bool firstOnly)
        {
            foreach (var c in go.m_Components)
                if (c is T t) { into.Add(t); if (firstOnly) return true; }
            foreach (var child in go.m_Transform.m_Children)
                if (child.gameObject.m_ActiveSelf && Collect(child.gameObject, into, firstOnly)) return true;
            return false;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            // Unity's serializer gives every serialized List<T> field an empty list.
            for (var type = componentType; type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
            if (c is MonoBehaviour mb && !Engine.Building && !IsAsset && activeInHierarchy) Engine.Wake(mb);
            return c;
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Engine.s_GameObjects.ToArray())
            {
                if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1] || go.IsAsset || !go.activeInHierarchy) continue;
                var t = go.m_Transform.m_Parent;
                int i = parts.Length - 2;
                for (; i >= 0 && t != null && t.gameObject.m_Name == parts[i]; i--) t = t.m_Parent;
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }

        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);

        // As in Unity: nothing is sent to an inactive object; no receiver at all is an error.
        void Send(string methodName, object value, bool hasArg)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= Engine.Send(mb, methodName, value, hasArg);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
