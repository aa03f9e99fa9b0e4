/*
 * Relays Unity UI begin-drag and drag events on this object as static events that carry the
 * pointer's screen position, which SliderController listens to. Each event is raised only when it
 * has at least one listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SelleNix
{
    public class TouchesHandler : MonoBehaviour, IDragHandler, IBeginDragHandler
    {
        // Start is called before the first frame update
        private void Start()
        {
        }

        public void OnDrag(PointerEventData data)
        {
            if (THonDrag != null) THonDrag(data.position);
        }

        public void OnBeginDrag(PointerEventData data)
        {
            if (THonDragBegin != null) THonDragBegin(data.position);
        }

        public static event TouchDelegate THonDrag;

        public static event TouchDelegate THonDragBegin;

        public delegate void TouchDelegate(Vector2 touchLocation);
    }
}
