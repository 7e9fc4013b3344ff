/*
 * Applies the inspector's sorting layer and order to this object's Renderer at start, in edit mode
 * too.
 */
using UnityEngine;
[ExecuteInEditMode]
public class AddLayerFunction : MonoBehaviour {
	public string sortingLayerName = "Default";
	public int sortingOrder = 0;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer> ().sortingLayerName = sortingLayerName;
		GetComponent<Renderer> ().sortingOrder = sortingOrder;
	}

}
