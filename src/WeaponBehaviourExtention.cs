/*
 * Maps the SelleNix slider's value onto this weapon's zoomFOV. A value of 0 gives five below the
 * player's default field of view, and 1 gives zoomFOVUPGArr[0]. Start reads the weapon and player
 * components and subscribes to the slider event; OnDestroy unsubscribes.
 */
using UnityEngine;
using SelleNix;

public class WeaponBehaviourExtention : MonoBehaviour
{
    public float[] zoomFOVUPGArr;

    private WeaponBehavior weaponBehaviorComponent;

    private GameObject fpsPlayer;
    private FPSPlayer fpsPlayerScript;

    private float zoomDiff;
    private float defaultZoom;

    // Use this for initialization
    void Start()
    {
        SliderController.onSliderValueChange += SliderController_onSliderValueChange;

        weaponBehaviorComponent = gameObject.GetComponent<WeaponBehavior>();

        fpsPlayer = weaponBehaviorComponent.playerObj;

        fpsPlayerScript = fpsPlayer.GetComponent<FPSPlayer>();

        defaultZoom = fpsPlayerScript.IronsightsComponent.defaultFov - 5f;

        weaponBehaviorComponent.zoomFOV = defaultZoom;

        // zoomFOVUPGArr must hold at least one entry, since its first value sets the full zoom
        // range.
        zoomDiff = weaponBehaviorComponent.zoomFOV - zoomFOVUPGArr[0];
    }

    void OnDestroy()
    {
        SliderController.onSliderValueChange -= SliderController_onSliderValueChange;
    }

    private void SliderController_onSliderValueChange(float sliderValue)
    {
        // Example: defaultFov 65 gives defaultZoom 60; with zoomFOVUPGArr[0] at 30, zoomDiff is
        // 30, and a slider value of 0.5 sets zoomFOV to 45.
        weaponBehaviorComponent.zoomFOV = defaultZoom - sliderValue * zoomDiff;
    }
}
