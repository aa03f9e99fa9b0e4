// Stand-in for the asset store's touch controls: a drag joystick, and the touchpad camera type.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        /// <summary>The drag, in pixels from the press point, that gives a full -1 or 1.</summary>
        public float MovementRange = 50f;
        public float horizontalJoyStick_Movement;
        public float verticalJoyStick_Movement;
        public bool joystickUp = true;
        Vector2 pressPoint;

        public void OnPointerDown(PointerEventData eventData)
        {
            joystickUp = false;
            pressPoint = eventData.position;
        }

        public void OnDrag(PointerEventData eventData)
        {
            horizontalJoyStick_Movement = Mathf.Clamp((eventData.position.x - pressPoint.x) / MovementRange, -1, 1);
            verticalJoyStick_Movement = Mathf.Clamp((eventData.position.y - pressPoint.y) / MovementRange, -1, 1);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            joystickUp = true;
            horizontalJoyStick_Movement = 0;
            verticalJoyStick_Movement = 0;
        }
    }
}

namespace Examples.Scenes.TouchpadCamera
{
    public class RotateCamera : MonoBehaviour
    {
    }
}
