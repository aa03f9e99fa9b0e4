/*
 * Turns vertical drags from TouchesHandler into a value from 0 to 1. It moves a handle inside a
 * lever rect and broadcasts the value through the static onSliderValueChange event. OnEnable and
 * OnDisable add and remove the drag handlers. onDragBegin records the starting height, and each
 * onDrag moves the handle by the change since the previous event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelleNix
{
    public class SliderController : MonoBehaviour
    {
        [SerializeField] public RectTransform handleRT;

        [SerializeField] public RectTransform handleLeverRT;
        private float maxYRect;
        private float prevPosY;
        private float sliderValue;

        // Start is called before the first frame update
        private void Start()
        {
            // The handle starts at the bottom, matching a value of 0, though no event is raised
            // for it.
            handleRT.localPosition = new Vector3(handleRT.localPosition.x, 0, handleRT.localPosition.z);

            // The lever's height is the limit used below; it is read once, so later resizing of
            // the lever is not seen.
            maxYRect = handleLeverRT.sizeDelta.y;
        }

        private void OnEnable()
        {
            TouchesHandler.THonDrag += onDrag;
            TouchesHandler.THonDragBegin += onDragBegin;
        }

        private void onDragBegin(Vector2 position)
        {
            prevPosY = position.y;
        }

        private void onDrag(Vector2 position)
        {
            var diffPosY = position.y - prevPosY;
            prevPosY = position.y;

            // Clamping keeps the handle inside the lever: with a lever 200 high and a handle 40
            // high, y stays between 0 and 160.
            var newHandleVerticalPos =
                Mathf.Clamp(handleRT.localPosition.y + diffPosY, 0, maxYRect - handleRT.sizeDelta.y);
            handleRT.localPosition = new Vector3(handleRT.localPosition.x, newHandleVerticalPos, handleRT.localPosition.z);

            // Position divided by the handle's travel, lever height minus handle height, so the
            // value runs evenly from 0 at the bottom to 1 at the top.
            sliderValue = handleRT.localPosition.y / (maxYRect - handleRT.sizeDelta.y);

            if (handleRT.localPosition.y >= maxYRect - handleRT.sizeDelta.y) sliderValue = 1;

            // Listeners are called on every drag event, even when the handle sits at a limit and
            // does not move.
            if (onSliderValueChange != null) onSliderValueChange(sliderValue);
        }

        private void OnDisable()
        {
            TouchesHandler.THonDrag -= onDrag;
            TouchesHandler.THonDragBegin -= onDragBegin;
        }

        public static event SliderDelegate onSliderValueChange;

        public delegate void SliderDelegate(float sliderValue);
    }
}
