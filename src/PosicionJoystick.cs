/*
 * Touch area that moves the joystick to the point where the pointer goes down, then passes drag
 * and release events to the joy component in its children, so the stick can start anywhere in the
 * area.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PosicionJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

    public Transform joys;
    public RectTransform rTr;
    public joy joystickScript;

    void Awake()
    {
        rTr = GetComponent<RectTransform>();
        joystickScript = GetComponentInChildren<joy>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only x and y follow the pointer; z stays as it was.
        joys.position = new Vector3(eventData.position.x, eventData.position.y, joys.position.z);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        joystickScript.OnPointerUp(eventData);
    }
    
    public void OnDrag(PointerEventData eventData)
    {
        joystickScript.dragExterno(eventData);
    }
}
