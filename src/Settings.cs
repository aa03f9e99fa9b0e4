/*
 * Backs the settings dialog. At start it fills the music and sound sliders from the sound manager
 * and shows the control scheme saved in PlayerPrefs, copying it to MyGameConstants.isJoystick.
 * Button handlers play click sounds, save the chosen scheme, pass slider changes to the sound
 * manager and close the dialog. How the dialog closes depends on sceneToLoad and showControlsOnly.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public GameObject settingsDialogue;

    public Image joystickImage;
    public Image buttonsImage;

    public Slider musicSlider;
    public Slider soundSlider;

    public bool showControlsOnly;
    public soundManagerGamePlay soundManager;
    public uiHandler uiHandlerScript;

    public GameObject tutorialObj;

    // Start is called before the first frame update
    private void Start()
    {
        // In controls-only mode the sliders are not set, so soundManager and the sliders may be
        // left empty there; its buttons then play no sound.
        if (!showControlsOnly)
        {
            musicSlider.value = soundManager.musicValue;
            soundSlider.value = soundManager.soundValue;
        }

        // A missing key reads as 0, so the buttons scheme is the default.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelected, 0) == 0)
        {
            joystickImage.enabled = false;
            buttonsImage.enabled = true;

            MyGameConstants.isJoystick = false;
        }
        else
        {
            joystickImage.enabled = true;
            buttonsImage.enabled = false;

            MyGameConstants.isJoystick = true;
        }
    }

    public void CrossButtonClicked()
    {
        if (soundManager) soundManager.playButtonClickedSound();
        // When sceneToLoad is 1, the dialog plays its exit animation and is turned off 1.5 seconds
        // later, after the animation has had time to play.
        if (MyGameConstants.sceneToLoad == 1)
        {
            soundManager.dialogueBoxSound();
            settingsDialogue.GetComponent<Animation>().Play("settingGoneAnim");
            Invoke("HideSettingDialogue", 1.5f);
        }
        else if (showControlsOnly)
        {
            // This sets the controlsSelection key, not the controlsSelected key read in Start, to
            // 1 if it was still 0.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelection, 0) == 0)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelection, 1);
            }

            if (soundManager) soundManager.dialogueBoxSound();
            settingsDialogue.GetComponent<Animation>().Play("settingGoneAnim");
            Invoke("HideSettingDialogue", 1.5f);

            // In controls-only mode, the tutorial is turned on while the dialog plays its exit
            // animation.
            tutorialObj.SetActive(true);
        }
        else gameObject.SetActive(false);
    }

    public void HideSettingDialogue()
    {
        settingsDialogue.SetActive(false);
    }

    public void RateUsClicked()
    {
        soundManager.playButtonClickedSound();

        PlayerPrefs.SetInt("RateUs", 1);
    }

    public void MusicSliderValueChanged()
    {
        // Called from the slider's change event; the sound manager is given the slider's new
        // value.
        soundManager.musicValueChanged(musicSlider.value);
    }

    public void SoundSliderValueChanged()
    {
        soundManager.soundValueChanged(soundSlider.value);
    }

    public void JoystickButtonClicked()
    {
        if (soundManager) soundManager.playButtonClickedSound();

        MyGameConstants.isJoystick = true;
        joystickImage.enabled = true;
        buttonsImage.enabled = false;
        // Start reads this saved 1 back to choose the joystick scheme on the next load.
        PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, 1);
    }

    public void ButtonsButtonClicked()
    {
        if (soundManager) soundManager.playButtonClickedSound();

        MyGameConstants.isJoystick = false;
        buttonsImage.enabled = true;
        joystickImage.enabled = false;
        // Saving 0 matches the default that Start uses when no choice was ever saved.
        PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, 0);
    }
}
