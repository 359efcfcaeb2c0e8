/*
 * Plays the game's sounds through three sources. bgSource carries background music that can be
 * started and paused. effectsSource plays one-shot clips that may overlap. cleaningSource holds
 * one cleaning clip at a time, so starting the broom, web or duster sound replaces the one already
 * set, and pauseSound pauses it.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioSource bgSource;
	public AudioSource cleaningSource;
	public AudioSource effectsSource;
	public AudioClip btnClip, playBtnClip, itemPickClip, smallSuccessClip, goodBoyClip;
	public AudioClip broomCleaningClip, webCleaningClip, dusterCleaningClip;

	public void playMainMenuSound(){
		bgSource.Play ();
	}

	public void pauseBGSound(){
		bgSource.Pause ();
	}

	public void playBtnSound(){
		effectsSource.PlayOneShot (playBtnClip);
	}

	public void normalBtnSound(){
		effectsSource.PlayOneShot (btnClip);
	}

	public void itemPickSound(){
		effectsSource.PlayOneShot (itemPickClip);
	}

	public void smallSuccessSound(){
		effectsSource.PlayOneShot (smallSuccessClip);
	}

	public void goodBoySound(){
		effectsSource.PlayOneShot (goodBoyClip);
	}

	public void broomCleaningSound(){
		playCleaningSound (broomCleaningClip);
	}

	public void webCleaningSound(){
		playCleaningSound (webCleaningClip);
	}

	public void dusterCleaningSound(){
		playCleaningSound (dusterCleaningClip);
	}

	public void pauseSound(){
		cleaningSource.Pause ();
	}

	void playCleaningSound(AudioClip clip){
		cleaningSource.clip = clip;
		cleaningSource.Play ();
	}
}
