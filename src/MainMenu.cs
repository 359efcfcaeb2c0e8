/*
 * Main menu handlers. The saved "Sound" preference, defaulting to 1, sets the music icon and
 * decides whether menu music starts, and the music button flips it. The rate and more-apps panels
 * open on request. Their yes handlers close the panel and open a store link, while their no
 * handlers only close it. Play logs, shows an interstitial and loads "classroom".
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	public GameObject rateUsPannel;
	public GameObject moreAppsPannel;
	public GameObject musicImg;
	public Sprite music_on,music_off;
	private SoundController soundController;
	private FlurryAnalyticsScript FAS;
	private HeyZapScript heyzap;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		FAS = GameObject.FindGameObjectWithTag("FAS").GetComponent<FlurryAnalyticsScript>();
		heyzap = GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>();

		// A missing key counts as on, so the first launch plays music.
		if(PlayerPrefs.GetInt ("Sound", 1) == 0){
			musicImg.GetComponent<Image>().overrideSprite = music_off;
		}
		else{
			soundController.playMainMenuSound ();
		}
	}

	public void openRateUsPannel(){
		rateUsPannel.SetActive (true);
	}

	public void rateUsYes(){
		rateUsPannel.SetActive (false);
		rateUs ();
	}

	public void rateUsNo(){
		rateUsPannel.SetActive (false);
	}

	public void openMoreAppsPannel(){
		moreAppsPannel.SetActive (true);
	}

	public void moreAppsYes(){
		moreAppsPannel.SetActive (false);
		moreApps ();
	}

	public void moreAppsNo(){
		moreAppsPannel.SetActive (false);
	}

	public void playBtnClick(){
		FAS.LogFlurryEvent ("Btn_Play");
		heyzap.ShowInterstitial();
		soundController.playBtnSound ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("classroom");
	}

	public void musicBtnClick(){
		// 1 means on. This branch pauses background sound and stores 0. The other branch stores 1
		// and restarts the menu music.
		if(PlayerPrefs.GetInt ("Sound", 1) == 1){
			FAS.LogFlurryEvent ("btn-music-off");
			musicImg.GetComponent<Image>().overrideSprite = music_off;
			soundController.pauseBGSound();
			PlayerPrefs.SetInt ("Sound", 0);
		}
		else{
			FAS.LogFlurryEvent ("btn-music-on");
			musicImg.GetComponent<Image>().overrideSprite = music_on;
			PlayerPrefs.SetInt ("Sound", 1);
			soundController.playMainMenuSound ();
		}
		// The click sound plays after either branch.
		soundController.normalBtnSound ();
	}

	public void moreApps(){
		soundController.normalBtnSound ();
		FAS.LogFlurryEvent ("ButtonHit_MoreApps");
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample%20Developer&hl=en");
	}

	public void rateUs(){
		soundController.normalBtnSound ();
		FAS.LogFlurryEvent ("ButtonHit_Rateus");
		// The market scheme plus Application.identifier opens this app's own store page.
		Application.OpenURL ("market://details?id=" + Application.identifier );
	}
}
