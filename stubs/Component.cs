// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: the script base classes (gameObject,
// transform, GetComponent*, enabled, coroutines, Invoke, print). Life-cycle messages are sent by Engine.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        internal override string GetName() => m_GameObject != null ? m_GameObject.name : m_Name;
        internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else m_Name = value; }

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null)
                {
                    if (!value) Engine.Sleep(mb);
                    else if (m_GameObject.activeInHierarchy && (mb.m_Awoken || (!Engine.Building && !m_GameObject.IsAsset))) Engine.Wake(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // m_Live: OnEnable was sent and OnDisable not yet (enabled, on an active object, awoken).
        internal bool m_Awoken, m_Started, m_Live;

        public MonoBehaviour() { }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }
}
