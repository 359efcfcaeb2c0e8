/*
 * Stores an item's or slot's type, default -1, and the local start position taken in Start for
 * PIDrag's return tween.
 */
using UnityEngine;

public class PIInfo : MonoBehaviour {

	public Vector3 initPos;
	public int type = -1;

	void Start () {
		initPos = this.gameObject.transform.localPosition;
	}
}
