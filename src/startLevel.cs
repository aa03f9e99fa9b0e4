/*
 * Starts a level from its button. If its own lock overlay (child 1, toggled by unlockLevels) is
 * hidden, it stores the level number and mode in static settings and swaps level selection for
 * weapon selection; otherwise it shows the locked dialog.
 */
using UnityEngine;

public class startLevel : MonoBehaviour {
	public int levelNo;
	public bool isAssaultLevel;
	public GameObject weaponSelection;
	public GameObject guns;
	public GameObject controls;
	public GameObject levelSelectionScreen;
	public GameObject shopManagerHandler;
	public levelSelectionHandler levelsHandler;
	public soundManagerGamePlay soundManager;

	public void startIt()
	{
		soundManager.playButtonClickedSound ();
		if (!transform.GetChild(1).gameObject.activeInHierarchy) {
			MyGameConstants.currentLevel = levelNo;
			MyGameConstants.isAssaultMode = isAssaultLevel;
			shopManagerHandler.SetActive (true);
			weaponSelection.SetActive (true);
			guns.SetActive (true);
			controls.SetActive (true);
			levelSelectionScreen.SetActive (false);
		} else {
			levelsHandler.ShowLevelLockedDialog ();
		}
	}
}
