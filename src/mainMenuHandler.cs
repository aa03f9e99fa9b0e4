/*
 * Drives the main menu scene. On load it reads a static screen code to open either the gun shop
 * screens or level selection instead of the menu, starts the matching music, and shows a banner
 * after five seconds. Button handlers swap panels and play open and close animations on the store
 * and about dialogs, hiding each dialog after a fixed delay. Pressing Escape on the visible menu
 * shows an exit ad, debounced by a flag that a one-second Invoke clears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mainMenuHandler : MonoBehaviour {
	public GameObject playButton;
	public GameObject aboutUsbutton;
	public GameObject settingsButton;
	public GameObject storeButton;
	public GameObject levelSelection;
	public GameObject mainMenu;
	public GameObject aboutUsDialogue;
	public soundManagerGamePlay soundManager;
	public GameObject settingsDialogue;
	public GameObject storeDialogue;

	//Variables to take user to particular screen when came from resume game dialog
	public GameObject guns;
	public GameObject gunSelection;
	public GameObject gunSelection2;
	public GameObject shopManager;

	public bool once;

	// Use this for initialization
	void Awake()
	{
		// Code 1 opens the gun shop and both selection panels, and code 2 opens level selection.
		// Any other value leaves the menu showing, and Start plays menu music only for 0.
		if (MyGameConstants.takeToScreen == 1) {
			soundManager.PlaySelectionScreenMusic ();
			shopManager.SetActive(true);
			guns.SetActive (true);
			gunSelection.SetActive (true);
			gunSelection2.SetActive (true);
			mainMenu.SetActive (false);
		} else if (MyGameConstants.takeToScreen == 2) {
			soundManager.PlaySelectionScreenMusic ();
			levelSelection.SetActive (true);
			mainMenu.SetActive (false);
		}
	}

	void Start () {
		// timeScale is global and survives scene loads, so a value left at zero by a paused scene
		// would otherwise stall the Invoke delays here.
		Time.timeScale = 1;
		Invoke ("ShowBanner", 5);
		if (MyGameConstants.takeToScreen == 0) {
			soundManager.PlayMainMenuMusic ();
			soundManager.PlayMainMenuMusic ();
		}
	}

	void ShowBanner(){
		ConsoliPELDERIXUtills.showBanner ();
	}
	void Update()
	{
		// once stays true for a second after the ad, so a held key does not fire it every frame.
		if (Input.GetKey (KeyCode.Escape) && !once) {
			if (mainMenu.activeSelf) {
				once = true;
				ConsoliPELDERIXUtills.showExitAd ();
				Invoke ("EnableExitAd", 1f);
			}
		}
	}
	void EnableExitAd()
	{
		once = false;
	}
	public void playButtonClicked()
	{
		Time.timeScale = 1;
		soundManager.playButtonClickedSound ();
		soundManager.StopMainMenuMusic ();
		soundManager.PlaySelectionScreenMusic();
		levelSelection.SetActive (true);
		mainMenu.SetActive (false);
	}
	public void storeButtonUp()
	{
		soundManager.playButtonClickedSound ();
		soundManager.dialogueBoxSound ();
		storeDialogue.SetActive (true);
	}
	public void crossClicked2()
	{
		soundManager.playButtonClickedSound ();
		soundManager.dialogueBoxSound ();
		storeDialogue.GetComponent<Animation> ().Play ("storeDialogueGone");
		Invoke ("hideStoreDialogue", 1.5f);
	}
	public void hideStoreDialogue()
	{
		storeDialogue.SetActive (false);
	}
	public void playButtonAnim()
	{
		// The play button appears but cannot be clicked until otherMmAnims sets it back to
		// interactable.
		playButton.GetComponent<Button>().interactable=false;
		playButton.SetActive (true);
	}
	public void otherMmAnims()
	{
		aboutUsbutton.SetActive (true);
		settingsButton.SetActive (true);
		storeButton.SetActive (true);
		playButton.GetComponent<Button>().interactable=true;
	}
	public void moreAppsButton()
	{
		soundManager.playButtonClickedSound ();
	}
	public void showSettingDialogue()
	{
		soundManager.playButtonClickedSound ();
		soundManager.dialogueBoxSound ();
		settingsDialogue.SetActive (true);
	}
	public void fb()
	{
		soundManager.playButtonClickedSound ();
	}
	public void yt()
	{
		soundManager.playButtonClickedSound ();
	}
	public void gplus()
	{
		soundManager.playButtonClickedSound ();
	}
	public void tw()
	{
		soundManager.playButtonClickedSound ();
	}
	public void backToMmClicked()
	{
		soundManager.playButtonClickedSound ();
		soundManager.dialogueBoxSound ();
		StartCoroutine(HideAboutUsDialog());
	}
	IEnumerator HideAboutUsDialog()
	{
		aboutUsDialogue.GetComponent<Animation> ().Play ("aboutUsAnimGone");
		yield return new WaitForSeconds (1f);
		aboutUsDialogue.SetActive (false);
	}
	public void showAboutUsDialogue()
	{
		// WaitForSeconds in HideAboutUsDialog runs on scaled time, so a zero timescale would keep
		// the dialog from ever closing.
		Time.timeScale = 1;
		soundManager.playButtonClickedSound ();
		soundManager.dialogueBoxSound ();
		aboutUsDialogue.SetActive (true);
		aboutUsDialogue.GetComponent<Animation>().Play ("aboutUsAnim");
	}
}
