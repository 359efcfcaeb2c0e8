/*
 * Runs the library scene's chain: bin all dirt, clean with the tools tray, place items, then offer
 * the next button. When no dirt arrow child is active, it logs the event, shows an interstitial,
 * praises, disables the dustbin and lifts it to y 4, and then shows the tools tray. Once no
 * liquids child is active, it waits 1 s, enables PlaceItems and slides the tray down.
 * enableNextBtn reveals the next button. Back loads "labortary" and next loads "mainmenu".
 */
using UnityEngine;
using System.Collections;

public class Library : MonoBehaviour {
	public GameObject dirtArrows;
	public GameObject liquids;
	public GameObject hand;
	public GameObject dustbin;
	public GameObject toolsTray;
	public GameObject nextBtn;
	public GameObject placeItems;
	public ParticleSystem particalStars;
	private SoundController soundController;
	private FlurryAnalyticsScript FAS;
	private HeyZapScript heyzap;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		FAS = GameObject.FindGameObjectWithTag("FAS").GetComponent<FlurryAnalyticsScript>();
		heyzap = GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>();
		FAS.LogFlurryEvent ("Library-Sceen-Load");
	}

	public void checkDirtAndEnableTools(){
		bool enableTools = true;
		foreach (Transform t in dirtArrows.GetComponentInChildren<Transform>()) {
			if(t.gameObject.activeSelf){
				enableTools = false;
			}
		}
		if(enableTools){
			Debug.Log ("All Dirt In Dustbin");
			StartCoroutine (dustbinTaskComplete());
		}
	}

	IEnumerator dustbinTaskComplete(){
		FAS.LogFlurryEvent ("Labortary-File-Task-Complete");
		heyzap.ShowInterstitial();
		yield return new WaitForSeconds (0.5f);
		soundController.goodBoySound ();
		yield return new WaitForSeconds (0.5f);
		// The dustbin's collider is disabled before it moves, so no further item can trigger it.
		dustbin.GetComponent<BoxCollider>().enabled = false;
		TweenPosition.Begin (dustbin, 0.5f, new Vector3(dustbin.transform.localPosition.x, 4f, dustbin.transform.localPosition.z));
		yield return new WaitForSeconds (0.5f);
		toolsTray.SetActive (true);
	}

	public void checkAndEnableNextTasks(){
		bool chgScreen = true;
		// Direct children only. A single active child keeps the tray in place.
		foreach (Transform t in liquids.GetComponentInChildren<Transform>()) {
			if(t.gameObject.activeSelf){
				chgScreen = false;
			}
		}
		if(chgScreen){
			Debug.Log ("All Clean");
			StartCoroutine( enableNextTask());
		}
	}

	IEnumerator enableNextTask(){
		yield return new WaitForSeconds (1f);
		placeItems.GetComponent<PlaceItems>().startPlaceItems ();
		cleaningComplete ();
	}
	public void cleaningComplete(){
		// Tweens over 1 s to local y -4.6, keeping x and z.
		TweenPosition.Begin(toolsTray, 1f, new Vector3(toolsTray.transform.localPosition.x, -4.6f, toolsTray.transform.localPosition.z));
	}

	public void backBtnClick(){
		soundController.normalBtnSound ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("labortary");
	}
	public void nextBtnClick(){
		soundController.normalBtnSound ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("mainmenu");
	}

	/// <summary>
	/// Logs the event, shows an interstitial and plays praise before showing nextBtn.
	/// </summary>
	public void enableNextBtn(){
		FAS.LogFlurryEvent ("Labortary-Place-Items-Complete");
		heyzap.ShowInterstitial();
		soundController.goodBoySound ();
		nextBtn.SetActive (true);
	}
}
