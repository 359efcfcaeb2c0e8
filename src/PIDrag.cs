/*
 * Drags an item to its slot in the PlaceItems task. Pressing hides the task's arrows and hand and
 * shows posArrow. Releasing reverses this and tweens the item back to PIInfo.initPos unless it is
 * placed. Entering a collider whose PIInfo type equals this item's locks the item, tweens it onto
 * the slot for that type and has PlaceItems check for completion.
 */
using UnityEngine;

public class PIDrag : MonoBehaviour {
	public GameObject PlaceItemsMain;
	private PlaceItems placeItemsScript;
	private SoundController soundController;
	public GameObject posArrow;
	public GameObject ownArrow;
	public bool canDrag = true;
	void Start(){
		placeItemsScript = PlaceItemsMain.GetComponent<PlaceItems>();
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
	}

	void OnMouseDrag() {
		if(canDrag){
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
		}
	}

	void OnMouseUp() {
		placeItemsScript.placeItemsArrows.SetActive (true);
		posArrow.SetActive (false);
		if(canDrag){
			TweenPosition.Begin(this.gameObject, 0.1f, this.gameObject.GetComponent<PIInfo>().initPos);
		}
	}

	void OnMouseDown() {
		soundController.normalBtnSound ();
		placeItemsScript.placeItemsArrows.SetActive (false);
		placeItemsScript.hand.SetActive (false);
		posArrow.SetActive (true);
	}

	void OnTriggerEnter(Collider other){
		PIInfo otherInfoScript = other.gameObject.GetComponent<PIInfo>();
		if(otherInfoScript != null){
			// The only match is a PIInfo on both objects with equal type. Other colliders are
			// ignored.
			if(otherInfoScript.type == this.gameObject.GetComponent<PIInfo>().type){
				ownArrow.SetActive(false);
				canDrag = false;
				this.gameObject.GetComponent<BoxCollider>().enabled = false;
				// The type also serves as the child index in placeItemsPos, so type 1 picks its
				// second child.
				GameObject obj = posObjAt (this.gameObject.GetComponent<PIInfo>().type);
				GameObject reqPos = obj;
				// Ends on the slot's last direct child, or the slot itself if it has none. That
				// transform is the tween target.
				foreach (Transform t in obj.GetComponentInChildren<Transform>()) {
					reqPos = t.gameObject;
				}
				TweenTransform.Begin(this.gameObject, 0.3f, reqPos.transform);
				placeItemsScript.checkAndEnableOtherTasks();
				placeItemsScript.particalStars.transform.position = reqPos.transform.position;
				placeItemsScript.particalStars.Play();
				soundController.smallSuccessSound();
			}
		}
	}

	/// <summary>
	/// Returns the direct child of placeItemsPos at position index, or null if index is negative or
	/// past the last child.
	/// </summary>
	GameObject posObjAt(int index){
		int j = 0;
		foreach (Transform t in placeItemsScript.placeItemsPos.GetComponentInChildren<Transform>()) {
			if(j == index){
				return t.gameObject;
			}
			j++;
		}
		return null;
	}

	void OnTriggerExit(Collider other){
	}

	void OnTriggerStay(Collider other){
	}
}
