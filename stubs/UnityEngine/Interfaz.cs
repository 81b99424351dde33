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
        public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100), pivot = new Vector2(0.5f, 0.5f), anchorMin, anchorMax;
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; public int sortingOrder; }
    public class CanvasGroup : Component { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }

    public static class RectTransformUtility
    {
        // Overlay canvases: a screen point less the rect's screen position (its transform's x, y).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 local)
        {
            Vector3 p = rect.position;
            local = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out Vector2 l);
            return rect.rect.Contains(l);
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
        public void RemoveListener(UnityAction a) => oyentes.Remove(a);
        public void RemoveAllListeners() => oyentes.Clear();
        public void Invoke() { foreach (UnityAction a in oyentes.ToArray()) a(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> oyentes = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => oyentes.Add(a);
        public void RemoveListener(UnityAction<T0> a) => oyentes.Remove(a);
        public void RemoveAllListeners() => oyentes.Clear();
        public void Invoke(T0 v) { foreach (UnityAction<T0> a in oyentes.ToArray()) a(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class EventSystem : UIBehaviour { public static EventSystem current; }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta, pressPosition;
        public GameObject pointerPress, pointerDrag, pointerEnter;
        public int pointerId;
        public Camera pressEventCamera, enterEventCamera;
    }
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData d); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData d); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData d); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData d); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData d); }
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
                    case EventTriggerType.PointerClick: (c as IPointerClickHandler)?.OnPointerClick(d); (c as UI.Button)?.Pulsar(); break;
                    case EventTriggerType.PointerEnter: (c as IPointerEnterHandler)?.OnPointerEnter(d); break;
                    case EventTriggerType.PointerExit: (c as IPointerExitHandler)?.OnPointerExit(d); break;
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
        public Material material;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite, overrideSprite;
        public float fillAmount = 1;
        public Type type;
        public bool preserveAspect;
    }
    public class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
    public class Text : MaskableGraphic { public string text = ""; public int fontSize = 14; }
    public class Selectable : UIBehaviour { public bool interactable = true; public bool IsInteractable() => interactable; public Graphic targetGraphic; public Image image => targetGraphic as Image; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal void Pulsar() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }
    public class Slider : Selectable { public float value, minValue, maxValue = 1; }
    public class Toggle : Selectable { public bool isOn; }
    public class ScrollRect : UIBehaviour { public RectTransform content; public Vector2 normalizedPosition; public float verticalNormalizedPosition = 1, horizontalNormalizedPosition; }
}
