/*
 * Drags a cleaning tool with the mouse. While it is held, its button is swapped for its active
 * collider, and on release it snaps back to initPos. Each press shows the arrows of dirts that are
 * still active, matching dirts and dirtArrows by index. CleanToolCollide calls checkAndEnableTic
 * after hiding a dirt. Once no dirt is active, it logs completion, shows an interstitial, shows
 * the tic, locks the tool at its start and raises OnMyEvent.
 */
using UnityEngine;

/// <summary>
/// String-argument UnityEvent wired in the Inspector. It is raised with null when all dirts are
/// cleaned.
/// </summary>
[System.Serializable]
public class OnCleaningComplete : UnityEngine.Events.UnityEvent<string> {}

public class CleanToolDrag : MonoBehaviour {
	public Vector3 initPos;
	public GameObject toolCollider;
	public GameObject toolButton;
	public GameObject tic;
	public GameObject[] dirts;
	public GameObject[] dirtArrows;
	public ParticleSystem particalStars;
	private SoundController soundController;
	private FlurryAnalyticsScript FAS;
	private HeyZapScript heyzap;
	public bool canDrag = true;
	public OnCleaningComplete OnMyEvent;
	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		FAS = GameObject.FindGameObjectWithTag("FAS").GetComponent<FlurryAnalyticsScript>();
		heyzap = GameObject.FindGameObjectWithTag("ADM").GetComponent<HeyZapScript>();
		// Stored as a local position because TweenPosition returns the tool to it.
		initPos = this.gameObject.transform.localPosition;
	}

	void OnMouseDrag() {
		if(canDrag){
			// Keeps the tool's own z, so only x and y follow the pointer.
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
		}
	}

	void OnMouseUp() {
		mouseUpFunctionalities ();
		// Stops the cleaning sound loop. The collider object was just hidden, but its component
		// can still be called.
		toolCollider.GetComponent<CleanToolCollide> ().onTriggerExitFunctionality ();
	}

	public void mouseUpFunctionalities(){
		for (int i = 0; i < dirts.Length; i++) {
			dirtArrows [i].SetActive (false);
		}
		if(canDrag){
			TweenPosition.Begin(this.gameObject, 0.1f, initPos);
		}
		// Hiding toolCollider also stops any further cleaning until the next press.
		showTool (false);
	}

	void OnMouseDown() {
		soundController.itemPickSound();
		for (int i = 0; i < dirts.Length; i++) {
			if (dirts[i].activeSelf) {
				dirtArrows[i].SetActive (true);
			}
		}
		showTool (true);
	}

	public void showTool(bool stat){
		// The button and the collider are always in opposite states.
		toolButton.SetActive (!stat);
		toolCollider.SetActive (stat);
	}

	public void checkAndEnableTic(){
		bool enableTic = true;
		for (int i = 0; i < dirts.Length; i++) {
			if (dirts[i].activeSelf) {
				enableTic = false;
			}
		}

		if(enableTic){
			FAS.LogFlurryEvent("Task-Complete-"+this.gameObject.name);
			heyzap.ShowInterstitial();
			soundController.goodBoySound();
			tic.SetActive (true);
			// Turning off the BoxCollider and canDrag keeps the finished tool from being picked up
			// or moved again.
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			canDrag = false;
			mouseUpFunctionalities ();
			TweenPosition.Begin (this.gameObject, 0.1f, initPos);
			OnMyEvent.Invoke (null);
		}
	}
}
