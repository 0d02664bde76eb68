using UnityEngine;

[ExecuteInEditMode]
public class ChangeSortingOrder : MonoBehaviour {

	/*
	 * 
	 * WARNING!! This class overwrites the MeshRenderer sorting order,
	 * also inside the unity editor!
	 * 
	 */

    // Use this for initialization
    void Start () {
		// Runs once at Start; throws if this object lacks a MeshRenderer.
		GetComponent<MeshRenderer>().sortingOrder = 8;
	}
}
