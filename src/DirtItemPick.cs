/*
 * Lets a classroom dirt item be dragged and dropped onto an object tagged "dustbin". Pressing
 * hides ClassRoom's dirt arrows and hand. Releasing shows the arrows again and tweens the item
 * back unless it is already binned. On reaching the bin, the item locks itself, hides its arrow,
 * asks ClassRoom to recheck, and animates into the bin.
 */
using UnityEngine;
using System.Collections;

public class DirtItemPick : MonoBehaviour {
	public Vector3 initPos;
	public GameObject classRoom;
	public int infoIndex;
	private ClassRoom classRoomScript;
	private SoundController soundController;
	private bool canDrag = true;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		classRoomScript = classRoom.GetComponent<ClassRoom> ();
		initPos = this.gameObject.transform.localPosition;
	}

	void OnMouseDrag() {
		if(canDrag){
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
		}
	}

	void OnMouseUp() {
		classRoomScript.dirtArrows.SetActive (true);
		if(canDrag){
			TweenPosition.Begin(this.gameObject, 0.1f, initPos);
		}
	}

	void OnMouseDown() {
		soundController.normalBtnSound ();
		classRoomScript.dirtArrows.SetActive (false);
		classRoomScript.hand.SetActive (false);
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "dustbin"){
			canDrag = false;
			int j = 0;
			// Walks the direct children of dirtArrows in order. Child number infoIndex is this
			// item's arrow, so infoIndex 2 hides the third child.
			foreach (Transform t in classRoomScript.dirtArrows.GetComponentInChildren<Transform>()) {
				if(j == infoIndex){
					t.gameObject.SetActive (false);
				}
				j++;
			}
			classRoomScript.checkDirtAndEnableTools();
			// Disabling the collider stops repeated dustbin triggers while the animation runs.
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine (itemInDustbinAnim());
		}
	}

	/// <summary>
	/// Moves the item above the bin in 0.2 s. It then plays stars and a sound while the item drops
	/// 1.37 units and shrinks to half scale over 0.3 s, and finally deactivates it.
	/// </summary>
	IEnumerator itemInDustbinAnim(){
		TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(2.73f, 0.53f, -2.5f));
		yield return new WaitForSeconds (0.2f);
		classRoomScript.particalStars.Play ();
		soundController.smallSuccessSound ();
		TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(2.73f, -0.84f, -2.5f));
		TweenScale.Begin(this.gameObject, 0.3f, new Vector3(0.5f, 0.5f, 0.5f));
		yield return new WaitForSeconds (0.3f);
		this.gameObject.SetActive (false);
	}
}
