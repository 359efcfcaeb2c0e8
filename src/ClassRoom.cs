/*
 * Runs the classroom scene's two cleaning stages. Once every child of dirtArrows is inactive,
 * checkDirtAndEnableTools starts a sequence of about 1.5 s: it logs an analytics event, shows an
 * interstitial, plays the praise sound, slides the dustbin away and reveals the tools tray. Once
 * every child of liquids is inactive, checkAndChangeScreen shows the next button, whose click
 * loads the "labortary" scene. Start must run before any of these, because it finds the sound,
 * analytics and ad scripts by tag.
 */
using UnityEngine;
using System.Collections;

public class ClassRoom : MonoBehaviour {
	public GameObject dirtArrows;
	public GameObject liquids;
	public GameObject hand;
	public GameObject dustbin;
	public GameObject toolsTray;
	public GameObject nextBtn;
	public ParticleSystem particalStars;
	private SoundController soundController;
	private FlurryAnalyticsScript FAS;
	private HeyZapScript heyzap;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		FAS = GameObject.FindGameObjectWithTag("FAS").GetComponent<FlurryAnalyticsScript>();
		heyzap = GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>();
		FAS.LogFlurryEvent ("ClassRoom-Sceen-Load");
	}

	public void checkDirtAndEnableTools(){
		bool enableTools = true;
		// GetComponentInChildren<Transform> returns dirtArrows' own Transform first, so the loop
		// visits its direct children; with no children, enableTools stays true.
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
		FAS.LogFlurryEvent ("ClassRoom-Dustbin-Task-Complete");
		heyzap.ShowInterstitial();
		yield return new WaitForSeconds (0.5f);
		soundController.goodBoySound ();
		yield return new WaitForSeconds (0.5f);
		TweenPosition.Begin (dustbin, 0.5f, new Vector3(8f, dustbin.transform.localPosition.y, dustbin.transform.localPosition.z));
		yield return new WaitForSeconds (0.5f);
		toolsTray.SetActive (true);
	}

	public void checkAndChangeScreen(){
		bool chgScreen = true;
		foreach (Transform t in liquids.GetComponentInChildren<Transform>()) {
			if(t.gameObject.activeSelf){
				chgScreen = false;
			}
		}
		if(chgScreen){
			Debug.Log ("Move To Next Screen");
			nextBtn.SetActive(true);
		}
	}

	public void nextBtnClick(){
		FAS.LogFlurryEvent ("Btn-Next");
		soundController.normalBtnSound ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("labortary");
	}
}
