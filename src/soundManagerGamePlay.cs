/*
 * Holds the music and effects volumes, loading them in Awake from PlayerPrefs with defaults of 0.4
 * and 0.8. Each AudioSource gets the matching volume just before it plays. Changing the music
 * volume saves it and updates the playing tracks at once. Changing the effects volume only saves
 * it and takes effect on the next sound played.
 */
using UnityEngine;

public class soundManagerGamePlay : MonoBehaviour {

	public float musicValue;
	public float soundValue;

	public AudioSource MainMenuMusic;
	public AudioSource SelectionScreenMusic;

	public AudioSource gp;
	public AudioSource letterTyping;
	public AudioSource buttonClicked;
	public AudioSource levelComplete;
	public AudioSource levelFail;
	public AudioSource coinSound;
	public AudioSource dialogueSound;
	public AudioSource shutterSound;

	void Awake(){
		musicValue = PlayerPrefs.GetFloat (MyPlayerPrefs.musicValue, 0.4f);
		soundValue = PlayerPrefs.GetFloat (MyPlayerPrefs.fxValue, 0.8f);
	}

	public void musicValueChanged(float val){
		musicValue = val;
		PlayerPrefs.SetFloat (MyPlayerPrefs.musicValue, musicValue);
		// In the scene named GamePlay only the gameplay track is updated. Any other scene updates
		// both menu tracks instead.
		if (Application.loadedLevelName.Equals("GamePlay")) {
			gp.volume = musicValue;
		}
		else {
			MainMenuMusic.volume = musicValue;
			SelectionScreenMusic.volume = musicValue;
		}
	}

	public void soundValueChanged(float val){
		// No AudioSource is touched here; each effect source reads soundValue when it is next
		// played.
		soundValue = val;
		PlayerPrefs.SetFloat (MyPlayerPrefs.fxValue, soundValue);
	}

	public void PlayMainMenuMusic(){
		MainMenuMusic.volume = musicValue;
		MainMenuMusic.Play ();
	}

	public void PlaySelectionScreenMusic(){
		SelectionScreenMusic.volume = musicValue;
		SelectionScreenMusic.Play ();
	}

	public void StopMainMenuMusic(){
		MainMenuMusic.Stop ();
	}

	public void StopSelectionScreenMusic(){
		SelectionScreenMusic.Stop ();
	}

	/// <summary>
	/// Passing false pauses gp rather than stopping it.
	/// </summary>
	public void playGp(bool play){
		if (play) {
			gp.volume = musicValue;
			gp.Play ();
		}
		else {
			gp.Pause ();
		}		
	}

	public void playLetterTypingSound(){
		letterTyping.volume = soundValue;
		letterTyping.Play ();
	}

	public void dialogueBoxSound(){
		dialogueSound.volume = soundValue;
		dialogueSound.Play ();
	}

	public void playButtonClickedSound(){
		buttonClicked.volume = soundValue;
		buttonClicked.Play ();
	}

	public void playLevelComplete(){
		levelComplete.volume = soundValue;
		levelComplete.Play ();
	}

	public void playLevelFail(){
		levelFail.volume = soundValue;
		levelFail.Play ();
	}

	public void playCoinsIncrementSoundLevelComplete(){
		coinSound.volume = soundValue;
		coinSound.Play ();
	}

	public void PlayShutterSound(){
		shutterSound.volume = soundValue;
		shutterSound.Play ();
	}

	public void StopShutterSound(){
		shutterSound.Stop ();
	}

}
