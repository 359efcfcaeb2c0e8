/*
 * Holds a dirtType, which tools and dirt must share to match, and the arrow that points at this
 * dirt.
 */
using UnityEngine;

public class CleaningDirtInfo : MonoBehaviour {
	public GameObject arrow;
	public int dirtType = -1;
	void Start () {
	
	}
}
