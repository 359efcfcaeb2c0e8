/*
 * Sits on a cleaning tool's collider. While it overlaps dirt with the same dirtType, it fades that
 * dirt's sprite on every physics step and loops the tool's cleaning sound. Entering matching dirt
 * starts the sound loop, which repeats until canSoundPlay is cleared on trigger exit or by
 * CleanToolDrag on mouse up. Once the dirt's alpha reaches 0.1, the dirt is hidden, stars play at
 * its spot and the CleanToolDrag on toolDrag checks whether every dirt is gone.
 */
using UnityEngine;
using System.Collections;

public class CleanToolCollide : MonoBehaviour {
	private SoundController soundController;
	/// <summary>
	/// Gates the playSound loop. It is set true on a matching entry and false on exit.
	/// </summary>
	public bool canSoundPlay = true;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		cleaningInfoScript = this.gameObject.GetComponent<CleaningDirtInfo>();
	}

	private CleaningDirtInfo cleaningInfoScript;

	void OnTriggerEnter(Collider other){
		CleaningDirtInfo otherInfoScript = other.gameObject.GetComponent<CleaningDirtInfo>();
		if(otherInfoScript != null){
			// Only dirt whose dirtType equals this tool's reacts. Other colliders, and dirt
			// without CleaningDirtInfo, are ignored.
			if(otherInfoScript.dirtType == cleaningInfoScript.dirtType){
				canSoundPlay = true;
				// Picks the wait between sound repeats for each type. A dirtType other than 0, 1
				// or 2 starts no sound.
				switch (cleaningInfoScript.dirtType) {
				case 0:
					StartCoroutine (playSound (cleaningInfoScript.dirtType, 1.959f));
					break;
				case 1:
					StartCoroutine (playSound (cleaningInfoScript.dirtType, 1.123f));
					break;
				case 2:
					StartCoroutine (playSound (cleaningInfoScript.dirtType, 1.959f));
					break;
				}
			}
		}
	}

	void OnTriggerExit(Collider  other){
		onTriggerExitFunctionality ();
	}

	public void onTriggerExitFunctionality(){
		canSoundPlay = false;
		soundController.pauseSound();
	}

	/// <summary>
	/// Plays the sound for type, then waits duration seconds, repeating while canSoundPlay is true.
	/// The flag is read only before each play, so a stop takes effect once the current wait ends.
	/// </summary>
	IEnumerator playSound(int type,float duration){
		while(canSoundPlay){
			switch (type) {
			case 0:
				soundController.broomCleaningSound ();
				break;
			case 1:
				soundController.webCleaningSound ();
				break;
			case 2:
				soundController.dusterCleaningSound ();
				break;
			}
			yield return new WaitForSeconds (duration);
		}
	}

	void OnTriggerStay(Collider other){
		CleaningDirtInfo otherInfoScript = other.gameObject.GetComponent<CleaningDirtInfo>();
		if(otherInfoScript != null){
			if(otherInfoScript.dirtType == cleaningInfoScript.dirtType){
				// Each stay call lowers alpha by 0.005. Dirt starting at alpha 1 passes the 0.1
				// check after about 180 calls.
				Color col = other.gameObject.GetComponent<SpriteRenderer>().color;
				other.gameObject.GetComponent<SpriteRenderer>().color = new Color(col.r, col.g, col.b, col.a - 0.005f);
				// Tests the alpha read before this step's decrease.
				if(col.a <= 0.1)
				{
					soundController.smallSuccessSound();
					otherInfoScript.arrow.SetActive(false);
					other.gameObject.GetComponent<SpriteRenderer>().color = new Color(col.r, col.g, col.b, 255f);
					// The dirt is deactivated before checkAndEnableTic runs, so that check counts
					// it as cleaned.
					other.gameObject.SetActive(false);
					toolDrag.GetComponent<CleanToolDrag>().checkAndEnableTic();

					CleanToolDrag ctd = toolDrag.GetComponent<CleanToolDrag>();
					ctd.particalStars.transform.position = other.gameObject.transform.position;
					ctd.particalStars.Play();
				}
			}
		}
	}

	public GameObject toolDrag;
}
