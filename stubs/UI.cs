// Stand-in for UnityEngine.UI (Text, Image, Button, Toggle, InputField as state-only scripts), UnityEngine.Events
// (UnityAction, UnityEvent, UnityEvent<T0>) and UnityEngine.EventSystems (drag/drop handlers, PointerEventData).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> m_Calls = new List<Delegate>();


        internal UnityEventBase CloneWith(Func<Delegate, Delegate> rebind)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.m_Calls = m_Calls.Select(rebind).ToList();
            return copy;
        }

        // A listener's exception is logged (as the UI's event dispatch does) and ends this invocation.
        internal void Call(Action<Delegate> call)
        {
            try { foreach (var d in m_Calls.ToArray()) call(d); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction call) => m_Calls.RemoveAll(d => d.Equals(call));
        public void Invoke() => Call(d => ((UnityAction)d)());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_Calls.RemoveAll(d => d.Equals(call));
        public void Invoke(T0 arg0) => Call(d => ((UnityAction<T0>)d)(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.black;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
        public bool interactable { get; set; } = true;
    }

    public class Toggle : MonoBehaviour
    {
        bool m_IsOn = true;
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        // Setting a different value invokes onValueChanged, as Unity's Toggle does.
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>
    /// An empty class here, whereas Unity's EventSystem is a MonoBehaviour that routes input to the
    /// handlers.
    /// </summary>
    public class EventSystem { }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub, whereas Unity's PointerEventData
        /// keeps it for the event's selection state.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public Vector2 position { get; set; }
    }
}
