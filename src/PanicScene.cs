/*
 * Drives a scripted scene. At start it turns off the crosshair, controls and touch input and sends
 * the cop car along its spline. Five seconds later the car bomb goes off, with fire and smoke 0.1
 * seconds after that. When CarReachedAtSPot is called, the car door opens and the cop climbs out.
 * Three seconds later the main camera replaces the animated one, the cop is hidden and player
 * input returns.
 */
using UnityEngine;

public class PanicScene : MonoBehaviour
{
    public Transform mainCamTransform;
    public FPSPlayer fpsPlayerHandler;

    public Transform animatedCamera;

    public GameObject friends;
    public GameObject explosionInCar;
    public GameObject fireInCar;
    public GameObject smokeOfFire;
    public GameObject copCar;
    public GameObject cop;
    public string carOpenDoorAnim;
    public string carCloseDoorAnim;
    public string copOutAnim;
    public UIHandler uiHandler;

    // Start is called before the first frame update
    private void Start()
    {
        fpsPlayerHandler.crosshairEnabled = false;

        uiHandler.SetControls(false);

        uiHandler.SetTouch(false);

        copCar.GetComponent<SWS.splineMove>().StartMove();
        // Invoke finds methods by their name string, so renaming BombExplosion or the later steps
        // stops that step silently.
        Invoke("BombExplosion", 5f);
    }

    private void BombExplosion()
    {
        explosionInCar.SetActive(true);
        Invoke("BombExploded", 0.1f);
    }

    private void BombExploded()
    {
        fireInCar.SetActive(true);
        smokeOfFire.SetActive(true);
    }

    public void CarReachedAtSPot()
    {
        copCar.GetComponent<Animation>().Play(carOpenDoorAnim);
        Invoke("ComeOutFromCar", 0.15f);
    }

    private void ComeOutFromCar()
    {
        cop.GetComponent<Animation>().Play(copOutAnim);
        Invoke("EnablePlayer", 3f);
    }

    private void EnablePlayer()
    {
        mainCamTransform.GetComponent<Camera>().enabled = true;
        animatedCamera.GetComponent<Camera>().enabled = false;
        cop.SetActive(false);
        fpsPlayerHandler.crosshairEnabled = true;

        uiHandler.SetControls(true);

        uiHandler.SetTouch(true);
    }
}
