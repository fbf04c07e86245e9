/*
 * An on-screen joystick. VirtualJoystickEventTrigger forwards pointer-down and drag events, which
 * turn the touch position into a target value, ValueAtTouch, with each component in −1 to 1;
 * release resets the target to zero. Each frame the handle eases toward the target position within
 * the rect. CurrentJoystickValue is then read back from where the handle actually is, so Interpret
 * returns a smoothed value that lags the finger.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(VirtualJoystickEventTrigger))]
public class VirtualJoystick : MonoBehaviour
{
    /// <summary>
    /// The lerp factor is 12 × deltaTime; at 60 fps the handle covers 20% of the remaining distance
    /// each frame.
    /// </summary>
    public const float JOYSTICK_LERP_SPEED = 12;

    public RectTransform HandleRT;
    public RectTransform RT;
    public Vector2 CurrentJoystickValue;
    public Vector2 ValueAtTouch;

    void Start()
    {

    }
    void Update()
    {
        // Converts the target to local units; for example, x 0.5 on a 200-wide rect gives 50.
        float handleX = ValueAtTouch.x * (RT.rect.width / 2);
        float handleY = ValueAtTouch.y * (RT.rect.height / 2);
        Vector2 toPos = Vector2.Lerp(HandleRT.localPosition, new Vector2(handleX, handleY), JOYSTICK_LERP_SPEED * Time.deltaTime);
        HandleRT.localPosition = toPos;

        // Dividing by the half-size maps the handle's actual position back to −1 to 1.
        CurrentJoystickValue.x = HandleRT.localPosition.x / (RT.rect.width / 2);
        CurrentJoystickValue.y = HandleRT.localPosition.y / (RT.rect.height / 2);
    }
    public Vector2 Interpret()
    {
        return CurrentJoystickValue;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 joystickCenterPosition = RT.position;
        float distanceFromCenter = Vector2.Distance(joystickCenterPosition, eventData.position);
        // Vector2.Angle is unsigned, so the flip below extends the range to −180 to 180 for
        // touches below centre.
        float distanceFromCenterAngle = Vector2.Angle(eventData.position - joystickCenterPosition, Vector2.right);

        if (eventData.position.y < joystickCenterPosition.y)
        {
            distanceFromCenterAngle = -distanceFromCenterAngle;
        }

        // The distance is capped at half the width (for Y the height) in screen pixels, which is
        // scaled by the canvas scaleFactor. This keeps each component between -1 and 1.
        float distanceCappedAtRectWidth = Mathf.Min(distanceFromCenter, RT.rect.width * Refs.obj.Canvas.scaleFactor / 2);
        // Example at scaleFactor 1 on a 100 × 100 rect: a touch 100 px to the right caps at 50,
        // giving x = cos 0 × 50/50 = 1; a touch 30 px straight up gives y = sin 90 × 30/50 = 0.6.
        float adjustedValueX = Mathf.Cos(distanceFromCenterAngle * Mathf.Deg2Rad) * (distanceCappedAtRectWidth / (RT.rect.width * Refs.obj.Canvas.scaleFactor / 2));
        float distanceCappedAtRectHeight = Mathf.Min(distanceFromCenter, RT.rect.height * Refs.obj.Canvas.scaleFactor / 2);
        float adjustedValueY = Mathf.Sin(distanceFromCenterAngle * Mathf.Deg2Rad) * (distanceCappedAtRectHeight / (RT.rect.height * Refs.obj.Canvas.scaleFactor / 2));

        ValueAtTouch = new Vector2(adjustedValueX, adjustedValueY);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Ending a drag and lifting the pointer both zero the target, so the handle eases back to
        // centre.
        ValueAtTouch = new Vector2(0, 0);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        ValueAtTouch = new Vector2(0, 0);
    }
    /// <summary>
    /// Repeats the OnPointerDown calculation so the target follows the finger while it moves.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 joystickCenterPosition = RT.position;
        float distanceFromCenter = Vector2.Distance(joystickCenterPosition, eventData.position);
        float distanceFromCenterAngle = Vector2.Angle(eventData.position - joystickCenterPosition, Vector2.right);

        if (eventData.position.y < joystickCenterPosition.y)
        {
            distanceFromCenterAngle = -distanceFromCenterAngle;
        }

        float distanceCappedAtRectWidth = Mathf.Min(distanceFromCenter, RT.rect.width * Refs.obj.Canvas.scaleFactor / 2);
        float adjustedValueX = Mathf.Cos(distanceFromCenterAngle * Mathf.Deg2Rad) * (distanceCappedAtRectWidth / (RT.rect.width * Refs.obj.Canvas.scaleFactor / 2));
        float distanceCappedAtRectHeight = Mathf.Min(distanceFromCenter, RT.rect.height * Refs.obj.Canvas.scaleFactor / 2);
        float adjustedValueY = Mathf.Sin(distanceFromCenterAngle * Mathf.Deg2Rad) * (distanceCappedAtRectHeight / (RT.rect.height * Refs.obj.Canvas.scaleFactor / 2));

        ValueAtTouch = new Vector2(adjustedValueX, adjustedValueY);
    }
}
