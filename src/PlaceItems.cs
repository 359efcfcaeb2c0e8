/*
 * Controls the place-items task. Start disables the BoxCollider on every direct child of
 * placeItems and placeItemsPos, so nothing can be dragged or matched until startPlaceItems enables
 * them and shows the hand. After each placement, PIDrag calls checkAndEnableOtherTasks. When no
 * placeItemsArrows child is active, it waits 1 s and raises OnMyEvent with null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OnPlaceItemsCompleteLab : UnityEngine.Events.UnityEvent<string> {}

public class PlaceItems : MonoBehaviour {
	public GameObject hand;
	public GameObject placeItems;
	public GameObject placeItemsArrows;
	public GameObject placeItemsPos;
	public GameObject placeItemsPosArrows;
	public ParticleSystem particalStars;
	public OnPlaceItemsCompleteLab OnMyEvent;
	// Use this for initialization
	void Start () {
		setPlaceItems (false);
	}

	public void startPlaceItems(){
		setPlaceItems (true);
		hand.SetActive (true);
	}

	public void setPlaceItems(bool status){
		foreach (Transform t in placeItems.GetComponentInChildren<Transform>()) {
			// Every direct child needs a BoxCollider, and status sets them all alike.
			t.gameObject.GetComponent<BoxCollider>().enabled = status;
		}
		foreach (Transform t in placeItemsPos.GetComponentInChildren<Transform>()) {
			t.gameObject.GetComponent<BoxCollider>().enabled = status;
		}
	}
	public void checkAndEnableOtherTasks(){
		bool enableOTasks = true;
		foreach (Transform t in placeItemsArrows.GetComponentInChildren<Transform>()) {
			if(t.gameObject.activeSelf){
				enableOTasks = false;
			}
		}
		if(enableOTasks){
			Debug.Log ("All Items On Position");
			StartCoroutine (nextTask());
		}
	}

	IEnumerator nextTask(){
		yield return new WaitForSeconds (1f);
		OnMyEvent.Invoke (null);
	}
}
