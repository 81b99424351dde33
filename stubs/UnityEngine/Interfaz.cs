// Stand-in for Unity's UI (Canvas, Image, RawImage, Text, Button, ScrollRect, RectTransform) and
// event system (pointer events, EventTrigger) and UnityEvent. Not Unity: they keep their values
// and run their listeners when the host sends pointer events; nothing draws.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100);
    }

    public class Canvas : Behaviour { }

    public static class RectTransformUtility
    {
        // Overlay canvases: a screen point less the rect's screen position (its transform's x, y).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 local)
        {
            Vector3 p = rect.position;
            local = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public class UnityEvent
    {
        readonly List<UnityAction> oyentes = new List<UnityAction>();
        public void AddListener(UnityAction a) => oyentes.Add(a);
        public void Invoke() { foreach (UnityAction a in oyentes.ToArray()) a(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> oyentes = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => oyentes.Add(a);
        public void Invoke(T0 v) { foreach (UnityAction<T0> a in oyentes.ToArray()) a(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public GameObject pointerPress;
        public Camera pressEventCamera;
    }
    public enum EventTriggerType { PointerDown, PointerUp, PointerClick, Drag, BeginDrag, EndDrag }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData d); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData d); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData d); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData d); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData d); }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();
        internal void Ejecutar(EventTriggerType tipo, BaseEventData d)
        {
            foreach (Entry e in triggers.ToArray()) if (e.eventID == tipo) e.callback.Invoke(d);
        }
    }

    /// <summary>Host side: sends a pointer event to an object, as the event system would.</summary>
    public static class ExecuteEvents
    {
        public static void Puntero(GameObject go, EventTriggerType tipo, PointerEventData d)
        {
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                switch (tipo)
                {
                    case EventTriggerType.PointerDown: (c as IPointerDownHandler)?.OnPointerDown(d); break;
                    case EventTriggerType.PointerUp: (c as IPointerUpHandler)?.OnPointerUp(d); break;
                    // Here a click reaches only a Button, through its press, and the EventTrigger
                    // entries below. Unity sends a click to every component that implements
                    // IPointerClickHandler.
                    case EventTriggerType.PointerClick: (c as UI.Button)?.Pulsar(); break;
                    case EventTriggerType.Drag: (c as IDragHandler)?.OnDrag(d); break;
                    case EventTriggerType.BeginDrag: (c as IBeginDragHandler)?.OnBeginDrag(d); break;
                    case EventTriggerType.EndDrag: (c as IEndDragHandler)?.OnEndDrag(d); break;
                }
                (c as EventTrigger)?.Ejecutar(tipo, d);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public enum Type { Filled = 3 }
        public Sprite sprite;
        public float fillAmount = 1;
        public Type type;
    }
    public class RawImage : MaskableGraphic { public Rect uvRect = new Rect(0, 0, 1, 1); }
    public class Text : MaskableGraphic { public string text = ""; }
    public class Selectable : UIBehaviour { public bool interactable = true; public bool IsInteractable() => interactable; public Graphic targetGraphic; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal void Pulsar() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }
    public class ScrollRect : UIBehaviour { public RectTransform content; }
}
