/*
 * Forwards pointer-down, pointer-up, drag and end-drag events from the EventSystem to the
 * VirtualJoystick on the same object. For each event, EventTrigger's own handling runs first so
 * entries configured in the Inspector still fire. The two RequireComponent attributes keep both
 * components together on one object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(VirtualJoystick))]
public class VirtualJoystickEventTrigger : EventTrigger
{
    private VirtualJoystick Joystick;

    void Start()
    {
        // The joystick reference is resolved in Start, so events are forwarded only after this
        // component has started.
        Joystick = this.GetComponent<VirtualJoystick>();
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        Joystick.OnEndDrag(eventData);
    }
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Joystick.OnDrag(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        Joystick.OnPointerDown(eventData);
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        Joystick.OnPointerUp(eventData);
    }
}
