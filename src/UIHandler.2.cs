using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the button controls and the touch zone on or off on their own, so each can be set
/// separately.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public GameObject touchZone;
    public GameObject gpControls;

    public Slider qualitySlider;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetControls(bool val)
    {
        gpControls.SetActive(val);
    }

    public void SetTouch(bool val)
    {
        touchZone.SetActive(val);
    }
}
