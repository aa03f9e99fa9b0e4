/*
 * Shows which of 19 level buttons are locked, based on the unlocked-level count stored in
 * PlayerPrefs. It also sells an unlock-all item, and that purchase's success callback raises the
 * count to 19 and refreshes the buttons. Start runs the lock pass once, then hides the video-bonus
 * and unlock-all offers when the count is high enough.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelSelectionHandler : MonoBehaviour, IGSSInAppPurchases {
	public GameObject levels;
	public soundManagerGamePlay soundManager;
	public GameObject unlockAll;
	public GameObject watchVideoBonus;

	public GameObject levelLockedDialog;
	string unlockAllLevels = "com.pelderix.us.army.commando.survival.unlock_all_levels";

	// Use this for initialization
	void Start () {
		unlockLevels ();
		if(PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0)>=16)
		{
			watchVideoBonus.SetActive(false);
		}
		if (PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked, 0) >= 18) {
			unlockAll.SetActive (false);
		}
	}

	public void unlockLevels()
	{
		// Child 1 of each level button is its lock overlay. Level index i is open when i is at
		// most the stored count, so the default 0 opens only the first button and a count of 3
		// opens indices 0 to 3.
		for (var i = 0; i < 19; i++) {
			if (i <= PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked, 0)) {
				levels.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
			} else {
				levels.transform.GetChild (i).GetChild (1).gameObject.SetActive (true);
			}
		}
	}
	public void unloackAllUp()
	{
		soundManager.playButtonClickedSound ();
		var itemType = unlockAllLevels;
		Debug.Log ("Going to Purchase " + itemType);
		PELDERIXInAppPurchases.PurchaseItem (itemType, this);
	}
	public void backButtonPressed()
	{
		soundManager.playButtonClickedSound ();
		ConsoliPELDERIXUtills.showAd (1);
		SceneManager.LoadScene ("MainMenu");
	}
	public void ShowLevelLockedDialog()
	{
		levelLockedDialog.SetActive (true);
	}
	public void OkButtonLevelLockedDialogClicked()
	{
		soundManager.playButtonClickedSound ();
		soundManager.dialogueBoxSound ();
		levelLockedDialog.GetComponent<Animation> ().Play ("notEnoughCoinsGone");
		Invoke ("byeNotMuchDialogue", 1f);
	}
	public void byeNotMuchDialogue()
	{
		levelLockedDialog.SetActive(false);
	}
	public void PurchaseSuccessful(string id){
		if (id.Equals (unlockAllLevels)) {
			// A count of 19 covers every index the loop visits.
			PlayerPrefs.SetInt (MyPlayerPrefs.levelsUnlocked, 19);
			unlockAll.SetActive (false);
			watchVideoBonus.SetActive (false);
			unlockLevels ();
			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
			Debug.Log ("Unlock All Levels Purchased");
		}
	}
	public void PurchaseCanceled(string id){
	}
}
