/*
 * Shows the SelleNix slider's value in a text label, subscribing to the static slider event in
 * Start and unsubscribing in OnDestroy.
 */
using SelleNix;
using UnityEngine;
using UnityEngine.UI;

public class DemoSlider : MonoBehaviour
{
    [SerializeField] public Text sliderValueLabel;

    // Start is called before the first frame update
    private void Start()
    {
        SliderController.onSliderValueChange += sliderValueChange;
    }

    private void OnDestroy()
    {
        SliderController.onSliderValueChange -= sliderValueChange;
    }

    public void sliderValueChange(float value)
    {
        Debug.Log($"DemoSlider onSliderValueChange {value}");
        // Joining the empty string with the float turns the value into its text form.
        sliderValueLabel.text = string.Empty + value;
    }
}
