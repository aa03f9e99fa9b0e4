/*
 * Runs the in-level interface: the typed objective dialogue, the array of on-screen controls,
 * pause and resume, the fail and complete screens, the store panel and health packs. The pause
 * screen, and the fail screens after a 1.5 s delay, set Time.timeScale to 0.00001. The OK, restart
 * and home buttons and the resume countdown set it back to 1. Buttons also set buttonPressed so a
 * pending freeze in timeScale is skipped. Level completion writes unlocks and coins to
 * PlayerPrefs, and scene changes are set as fields on MyGameConstants before the loading object is
 * activated.
 */
using System.Collections;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityEngine.UI;

public class uiHandler : MonoBehaviour {
    public GameObject ObjectiveDialogue;
    public GameObject PauseDialogue;
    public GameObject SettingsDialog;
    public GameObject levelFailDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject controlsSelection;
    /// <summary>
    /// Indexed by position. Index 0 holds the SimpleJoystick, 2 is hidden when noReload is set, 7
    /// when switching is off, 9 and 10 in joystick mode and 0 otherwise. Index 13 is hidden unless
    /// gunNo is 4 or 5, and 14 is the health pack button.
    /// </summary>
    public GameObject[] controls;
    public GameHandler gameHandlerScript;
    public GameObject resumeTextParent;
    public GameObject[] resumeText;
    public Text levelFailText;
    public GameObject loading;
    public Text criminalCount;
    public Text bulletCount;
    public bool objectiveDialogueShown;
    public Text objText;
    /// <summary>
    /// Shared between the button handlers and timeScale: a press sets it, and the coroutine clears
    /// it when it starts and after it has seen it.
    /// </summary>
    public bool buttonPressed;
    public GameObject okButton;
    public GameObject skipButton;
    public Text coinsTextLevelComplete;

    public soundManagerGamePlay soundHandler;
    public bool noReload;
    public GameObject storeDialogue;
    public bool startTimer;
    public Text healthPacksText;

    public FPSPlayer fpsPlayerHandler;
    public InputControl inputControlHandler;

    /// <summary>
    /// Indexed by the current level, so only levels 0 to 18 have an objective.
    /// </summary>
    string[] objectiveTexts = {
        "Eliminate the guards at the Entrance.",
        "Clear the Warehouse and take out the shooters.",
        "Take the stairs and neutralize any resistance.",
        "Clear the Gallery and eliminate everyone.",
        "Make sure the Warehouse is Clear.",
        "Clear the Area and eliminate any threat.",
        "Take out the shooters with Sniper Rifle.",
        "Take out the Guards with Sniper Rifle.",
        "Clear the boat front area.",
        "Clear the boat deck.",
        "Make sure the boat is clear.",
        "Exit the boat and eliminate all the remaining criminals.",
        "Clear the Port with Sniper Rifle.",
        "Clear the Warehouse Roof.",
        "Neutralize all the enemies in your way.",
        "Take out everyone at the Warehouse entrance.",
        "Clear the Stairs and eliminate everyone.",
        "Make sure all the enemies are taken out.",
        "Make sure the warehouse is all clear."
    };

    /// <summary>
    /// True only in assault mode when gun 2 or gun 3 is owned. Otherwise showControls hides control
    /// 7.
    /// </summary>
    bool shouldEnableSwitchWeaponButton;
    int noOfHealthPacks;

    void Start() {
        // Time.timeScale carries over between scenes, so it is reset before anything in this level
        // runs on scaled time.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt(MyPlayerPrefs.noReload, 0) == 1) {
            noReload = true;
        }
        if (MyGameConstants.isAssaultMode) {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.gun2, 0) == 1 || PlayerPrefs.GetInt(MyPlayerPrefs.gun3, 0) == 1) {
                shouldEnableSwitchWeaponButton = true;
            }
        }

        // Defaults to one pack when nothing is saved.
        noOfHealthPacks = PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks, 1);
        healthPacksText.text = noOfHealthPacks.ToString();
        UpdateCriminalCount();
    }
    public void stopThePlayer() {
        // Setting joystickUp makes InputControl.Update treat the stick as released, so with the
        // joystick chosen all movement flags drop on the next frame.
        controls[0].GetComponent<CnControls.SimpleJoystick>().joystickUp = true;
    }
    /// <summary>
    /// Turns every control on, then switches off what does not apply. The order matters, because
    /// the loop would re-enable anything hidden before it. For guns 4 and 5 the zoom slider is
    /// synced rather than hidden.
    /// </summary>
    public void showControls() {
        for (int i = 0; i < controls.Length; i++) {
            controls[i].SetActive(true);
        }
        if (noReload) {
            controls[2].SetActive(false);
        }
        if (!shouldEnableSwitchWeaponButton) {
            controls[7].SetActive(false);
        }
        if (MyGameConstants.isJoystick) {
            controls[9].SetActive(false);
            controls[10].SetActive(false);   
        }
        else {
            controls[0].SetActive(false);   
        }

        if (MyGameConstants.gunNo == 4 || MyGameConstants.gunNo == 5) {
            inputControlHandler.CheckIfShouldEnableZoomSlider();
        }
        else {
            controls[13].SetActive(false);
        }
    }

    /// <summary>
    /// Hidden buttons cannot send their Up events, so the movement, sprint and fire holds are
    /// cleared directly. Otherwise the player would keep moving or firing behind a dialogue.
    /// </summary>
    public void hideControls() {

        stopThePlayer();
        var input = gameHandlerScript.playerObject.GetComponent<InputControl>();
        input.fireHold = input.forwardHold = input.backHold = input.sprintHold = false;
        for (int i = 0; i < controls.Length; i++) {
            controls[i].SetActive(false);
        }
    }

    public void SkipButtonClicked() {
        soundHandler.playButtonClickedSound();
        // Prints the whole objective at once and swaps the Skip button for OK.
        objText.GetComponent <LetterTyping> ().SkipPrinting(objectiveTexts[gameHandlerScript.currentLevel]);
        skipButton.SetActive(false);
        okButton.SetActive(true);
    }

    public void showObjectiveDialogue() {
        // Invoke waits in scaled time, so the two-second delay assumes normal timeScale.
        Invoke("showObjective", 2);
    }

    public void showObjective() {
        // Guard so the objective dialogue opens only once per scene.
        if (!objectiveDialogueShown) {
            objectiveDialogueShown = true;
            hideControls();
            soundHandler.dialogueBoxSound();
            ObjectiveDialogue.SetActive(true);
            objText.GetComponent<LetterTyping>().StartPrinting(objectiveTexts[gameHandlerScript.currentLevel]);
        }
    }

    IEnumerator timeScale() {
        // Only a press while this fail screen is up counts; an earlier one, such as OK on the
        // objective, must not cancel the freeze.
        buttonPressed = false;
        // Waits 1.5 scaled seconds, then freezes the game unless a button was pressed in the
        // meantime. A press in that window is consumed by clearing the flag.
        yield return new WaitForSeconds(1.5f);
        if (!buttonPressed) {
            Time.timeScale = 0.00001f;
        }
        else {
            buttonPressed = false;
        }
    }

    public void showPauseDialogue() {
        soundHandler.playButtonClickedSound();
        soundHandler.playGp(false);
        hideControls();
        PauseDialogue.SetActive(true);
        ConsoliGSSUtills.showAd(3);
        Time.timeScale = 0.00001f;
    }

    void StopShooting() {
        gameHandlerScript.StopShooting();
    }

    public void showLevelCompleteDialogue() {
        soundHandler.playGp(false);
        soundHandler.playLevelComplete();

        // Unlocks the next level only when this is the furthest unlocked one; replaying an earlier
        // level adds nothing.
        if (gameHandlerScript.currentLevel == PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0)) {
            PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0) + 1);
        }
        // The reward is 150 plus 30 per level, so level 3 adds 240. It is only given while the
        // balance is 10000 or less.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) <= 10000) {
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 150 + MyGameConstants.currentLevel * 30);
        }

        hideControls();
        levelCompleteDialogue.SetActive(true);
        StartCoroutine(DisplayIncrementingCoins());
        Invoke("DisplayADAndLogEventLevelComplete", 1);
    }

    IEnumerator DisplayIncrementingCoins() {
        int exactCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        // Starts the counter at the balance minus the reward just added. Rewards are multiples of
        // 15, so the 15-coin steps land exactly on the balance: 240 takes 16 steps, 0.1 s apart.
        int calculatedCoins = exactCoins - 150 - MyGameConstants.currentLevel * 30;
        coinsTextLevelComplete.text = calculatedCoins.ToString();
        yield return new WaitForSeconds(0.5f);
        // Sets timeScale to 1 before the counting waits, which run in scaled time.
        Time.timeScale = 1;
        while(calculatedCoins < exactCoins) {
            calculatedCoins += 15;
            coinsTextLevelComplete.text = calculatedCoins.ToString();
            soundHandler.playCoinsIncrementSoundLevelComplete();
            yield return new WaitForSeconds(0.1f);
        }
    }

    void DisplayADAndLogEventLevelComplete() {
        ConsoliGSSUtills.logScreen("Level " + (gameHandlerScript.currentLevel + 1) + " completed");
        ConsoliGSSUtills.showAd(2);
        StopShooting();
    }

    /// <summary>
    /// The fail screens share one sequence and differ only in the message. They stop the music,
    /// play the fail sound and hide the controls, then after 1.5 s call
    /// DisplayADAndLogEventLevelFail and freeze time through timeScale.
    /// </summary>
    public void showLevelFailDialogueTimeUp() {

        soundHandler.playGp(false);
        soundHandler.playLevelFail();
        hideControls();
        levelFailText.text = "You were supposed to rescue hostage in given time";
        levelFailDialogue.SetActive(true);
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    public void showLevelFailDialogue() {
        soundHandler.playGp(false);
        soundHandler.playLevelFail();
        hideControls();
        levelFailText.text = "You lost your health. Want to try again?";
        levelFailDialogue.SetActive(true);
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    public void showLevelFailDialogueDrown() {
        soundHandler.playGp(false);
        soundHandler.playLevelFail();
        hideControls();
        levelFailText.text = "Bad Luck. You drowned deep.";
        levelFailDialogue.SetActive(true);
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    void DisplayADAndLogEventLevelFail() {
        ConsoliGSSUtills.logScreen("Level " + (gameHandlerScript.currentLevel+1)+ " failed");
        ConsoliGSSUtills.showAd(2);
        StopShooting();
    }

    /// <summary>
    /// Unlike the other fail screens, this one plays no sounds, does not pause the gameplay music,
    /// and calls MyGameConstants.Reset before the same delayed steps.
    /// </summary>
    public void showHostageKilledDialogue() {
        hideControls();
        levelFailText.text = "Oh shoot! You killed an innocent man.";
        levelFailDialogue.SetActive(true);
        MyGameConstants.Reset();
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    public void showokButton() {
        okButton.SetActive(true);
    }

    public void okButtonClicked() {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        soundHandler.playGp(true);
        // Marks the press so a pending timeScale freeze is skipped.
        buttonPressed = true;
        ObjectiveDialogue.SetActive(false);
        Time.timeScale = 1;
        startTimer = true;
        // On the first level, until a control scheme has been chosen, the chooser is shown instead
        // of the controls.
        if (MyGameConstants.currentLevel == 0 && PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelection, 0) == 0) {
            soundHandler.dialogueBoxSound();
            controlsSelection.SetActive(true);
        }
        else {
            showControls();
        }
    }

    public void SettingsButtonClicked() {
        soundHandler.playButtonClickedSound();
        SettingsDialog.SetActive(true);
    }

    public void resumeButtonClicked() {
        soundHandler.playButtonClickedSound();
        // Resume leaves timeScale at 0.00001 until afterResume finishes its countdown.
        buttonPressed = true;
        PauseDialogue.SetActive(false);
        resumeTextParent.SetActive(true);
        StartCoroutine(afterResume());
    }

    /// <summary>
    /// Runs while timeScale is still 0.00001, so each 0.00001 s wait lasts about one real second
    /// (0.00001 / 0.00001). Each resumeText item shows for roughly a second before the controls,
    /// normal time and music return.
    /// </summary>
    IEnumerator afterResume() {
        for(int i=0; i< resumeText.Length; i++) {
            resumeText[i].GetComponent<Text>().enabled = true;
            yield return new WaitForSeconds(0.00001f);
            resumeText[i].GetComponent<Text>().enabled = false;
        }
        resumeTextParent.SetActive(false);
        showControls();
        Time.timeScale = 1;
        soundHandler.playGp(true);
    }

    public void restartButtonClicked() {
        soundHandler.playButtonClickedSound();
        buttonPressed = true;
        Time.timeScale = 1;
        MyGameConstants.shouldSkip = true;
        // Restart asks for scene 2 with shouldSkip set.
        MyGameConstants.sceneToLoad = 2;
        loading.SetActive(true);
    }

    public void homeButtonClicked() {
        soundHandler.playButtonClickedSound();

        buttonPressed = true;
        Time.timeScale = 1;

        ConsoliGSSUtills.showAd(1);

        MyGameConstants.shouldSkip = false;
        // Home asks for scene 1 with shouldSkip and isWatchVideo cleared and takeToScreen 0.
        MyGameConstants.sceneToLoad = 1;
        MyGameConstants.isWatchVideo = false;
        MyGameConstants.takeToScreen = 0;
        loading.SetActive(true);
    }

    public void nextButtonClicked() {
        buttonPressed = true;
        soundHandler.playButtonClickedSound();
        MyGameConstants.shouldSkip = false;
        // A pending isWatchVideo sends the player to scene 1 with takeToScreen 2. The last level
        // asks for scene 2 without advancing. Otherwise currentLevel advances and the mode is set
        // for the new level.
        if (MyGameConstants.isWatchVideo) {
            MyGameConstants.isWatchVideo = false;
            MyGameConstants.takeToScreen = 2;
            MyGameConstants.sceneToLoad = 1;
        }
        else {
            if (gameHandlerScript.currentLevel == gameHandlerScript.totalLevels - 1) {
                MyGameConstants.sceneToLoad = 2;
            }
            else {
                MyGameConstants.currentLevel = gameHandlerScript.currentLevel + 1;
                MyGameConstants.takeToScreen = 1;
                // Levels 6, 7, 12 and 13 use sniper mode, and 6 and 12 also skip the buy dialog.
                // Finishing level 5 sets currentLevel to 6, sniper mode and shouldSkipBuyDialog
                // true; finishing 7 sets 8 and assault mode.
                if (MyGameConstants.currentLevel == 6 || MyGameConstants.currentLevel == 7 || MyGameConstants.currentLevel == 12 || MyGameConstants.currentLevel == 13) {
                    // Sniper Mode
                    MyGameConstants.isAssaultMode = false;
                    if (MyGameConstants.currentLevel == 6 || MyGameConstants.currentLevel == 12) {
                        MyGameConstants.shouldSkipBuyDialog = true;
                    }
                    else {
                        MyGameConstants.shouldSkipBuyDialog = false;
                    }
                }
                else {
                    // Assault Mode
                    MyGameConstants.isAssaultMode = true;
                    MyGameConstants.shouldSkipBuyDialog = false;
                }
                MyGameConstants.sceneToLoad = 1;
            }
        }
        
        loading.SetActive(true);
    }

    public void objDialogue() {
        Invoke("showObjective", 1.5f);
    }
    void UpdateCriminalCount() {
        // Shows kills over the level's total, such as 3/10, indexing totalCriminals by
        // MyGameConstants.currentLevel.
        criminalCount.text = gameHandlerScript.killCount.ToString() + "/" + gameHandlerScript.totalCriminals[MyGameConstants.currentLevel];
    }

    public void storeButtonUp() {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        storeDialogue.SetActive(true);
    }

    public void crossClicked2() {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        // Deactivation waits 1.5 s so the closing animation can play first.
        storeDialogue.GetComponent<Animation>().Play("storeDialogueGone");
        Invoke("hideStoreDialogue", 1.5f);
    }

    public void hideStoreDialogue() {
        storeDialogue.SetActive(false);
    }

    public void ConsumeHealthPack() {
        soundHandler.playButtonClickedSound();
        // With no packs left, a press only plays the click. Each pack heals 50, and the remaining
        // count is saved at once.
        if (noOfHealthPacks > 0) {
            fpsPlayerHandler.HealPlayer(50);
            noOfHealthPacks -= 1;
            PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, noOfHealthPacks);
            healthPacksText.text = noOfHealthPacks.ToString();

            // The button is turned off only when hitPoints exceeds 100 after healing; otherwise it
            // stays usable.
            TurnOffHealthPackButton();
        }
    }

    /// <summary>
    /// Makes control 14 clickable or not, and starts or stops its animation to match.
    /// </summary>
    public void HealthPackButton(bool val) {
        controls[14].GetComponent<Button>().interactable = val;
        if (val) {
            controls[14].GetComponent<Animation>().Play();
        }
        else {
            controls[14].GetComponent<Animation>().Stop();
        }
    }

    void TurnOffHealthPackButton() {
        if (fpsPlayerHandler.hitPoints > 100) {
            HealthPackButton(false);
        }
    }

    public void ZoomSliderValueChanged() {
        Debug.Log("Zooming");
    }

}
