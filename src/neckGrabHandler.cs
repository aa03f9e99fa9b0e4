/*
 * Shows a grab prompt while the player is inside this trigger. The first click, if the shared seen
 * flag is still false, hides the controls, the criminal and the prompt, stops gameplay sound and
 * plays the cut scene.
 */
using UnityEngine;

public class neckGrabHandler : MonoBehaviour {
	public GameObject neckImage;
	public int clickCounter;
	public GameObject cutScene;
	public GameObject criminal;
	public GameHandler gameHandlerScript;
	public soundManagerGamePlay soundHandler;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("Player")) {
			showNeckGrabImage ();
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals ("Player")) {
			clickCounter = 0;
			neckImage.SetActive (false);
		}
	}

	public void showNeckGrabImage()
	{
		neckImage.SetActive (true);
	}
	public void clickNeckGrabImage()
	{
		clickCounter++;
		// showCutScene sets seen, so the cut scene plays only once.
		if (clickCounter >= 1 && !gameHandlerScript.seen) {
			showCutScene ();
		}
	}
	public void showCutScene()
	{
		gameHandlerScript.seen = true;
		gameHandlerScript.uiHandlerScript.hideControls ();
		criminal.SetActive (false);
		neckImage.SetActive (false);
		soundHandler.playGp (false);
		cutScene.SetActive (true);
	}
}
