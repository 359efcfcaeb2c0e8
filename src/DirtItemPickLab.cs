/*
 * The laboratory counterpart of the classroom dirt item, reporting to Labortary instead. It drags
 * freely until it touches a "dustbin"-tagged collider. It then hides the arrow child at infoIndex,
 * triggers Labortary's dirt check and plays a short drop animation before deactivating.
 */
using UnityEngine;
using System.Collections;

public class DirtItemPickLab : MonoBehaviour {
	public Vector3 initPos;
	public GameObject labortary;
	public int infoIndex;
	private Labortary labortaryScript;
	private SoundController soundController;
	private bool canDrag = true;

	void Start(){
		soundController = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundController>();
		labortaryScript = labortary.GetComponent<Labortary> ();
		initPos = this.gameObject.transform.localPosition;
	}

	void OnMouseDrag() {
		if(canDrag){
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
		}
	}

	void OnMouseUp() {
		labortaryScript.dirtArrows.SetActive (true);
		if(canDrag){
			TweenPosition.Begin(this.gameObject, 0.1f, initPos);
		}
	}

	void OnMouseDown() {
		soundController.normalBtnSound ();
		labortaryScript.dirtArrows.SetActive (false);
		labortaryScript.hand.SetActive (false);
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "dustbin"){
			canDrag = false;
			int j = 0;
			// Counts direct children of dirtArrows. Only the one whose position equals infoIndex
			// is hidden.
			foreach (Transform t in labortaryScript.dirtArrows.GetComponentInChildren<Transform>()) {
				if(j == infoIndex){
					t.gameObject.SetActive (false);
				}
				j++;
			}
			labortaryScript.checkDirtAndEnableTools();
			// Disabling the collider here keeps later bin contacts from repeating this block.
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine (itemInDustbinAnim());
		}
	}

	/// <summary>
	/// Tweens the item to a point above the bin in 0.2 s, then drops it 1.34 units while halving
	/// its scale over 0.3 s. Stars and a sound play between the two moves.
	/// </summary>
	IEnumerator itemInDustbinAnim(){
		TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(-4.58f, -0.42f, -2.5f));
		yield return new WaitForSeconds (0.2f);
		labortaryScript.particalStars.Play ();
		soundController.smallSuccessSound ();
		TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(-4.58f, -1.76f, -2.5f));
		TweenScale.Begin(this.gameObject, 0.3f, new Vector3(0.5f, 0.5f, 0.5f));
		yield return new WaitForSeconds (0.3f);
		this.gameObject.SetActive (false);
	}
}
