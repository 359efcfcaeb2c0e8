/*
 * The library counterpart of the dirt item, reporting to Library. Press and release toggle
 * Library's dirt arrows and hide its hand. Release returns the item to initPos unless it is
 * already binned. Touching a "dustbin"-tagged collider locks the item, hides its arrow at
 * infoIndex, calls checkDirtAndEnableTools and runs the bin animation.
 */
using UnityEngine;
using System.Collections;

public class DirtItemPickLibrary : MonoBehaviour {
	public Vector3 initPos;
	public GameObject library;
	public int infoIndex;
	private Library libraryScript;
	private SoundController soundController;
	private bool canDrag = true;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		libraryScript = library.GetComponent<Library> ();
		initPos = this.gameObject.transform.localPosition;
	}

	void OnMouseDrag() {
		if(canDrag){
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
		}
	}

	void OnMouseUp() {
		libraryScript.dirtArrows.SetActive (true);
		if(canDrag){
			TweenPosition.Begin(this.gameObject, 0.1f, initPos);
		}
	}

	void OnMouseDown() {
		soundController.normalBtnSound ();
		libraryScript.dirtArrows.SetActive (false);
		libraryScript.hand.SetActive (false);
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "dustbin"){
			canDrag = false;
			int j = 0;
			// The arrow for this item is the direct child of dirtArrows at position infoIndex.
			foreach (Transform t in libraryScript.dirtArrows.GetComponentInChildren<Transform>()) {
				if(j == infoIndex){
					t.gameObject.SetActive (false);
				}
				j++;
			}
			libraryScript.checkDirtAndEnableTools();
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine (itemInDustbinAnim());
		}
	}

	/// <summary>
	/// Here the second move slides the item 0.83 units along x at a fixed y, rather than dropping
	/// it. It then shrinks to half scale and deactivates after 0.3 s.
	/// </summary>
	IEnumerator itemInDustbinAnim(){
		TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(-1.63f, 2.071f, -2.5f));
		yield return new WaitForSeconds (0.2f);
		libraryScript.particalStars.Play ();
		soundController.smallSuccessSound ();
		TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(-0.8f, 2.071f, -2.5f));
		TweenScale.Begin(this.gameObject, 0.3f, new Vector3(0.5f, 0.5f, 0.5f));
		yield return new WaitForSeconds (0.3f);
		this.gameObject.SetActive (false);
	}
}
