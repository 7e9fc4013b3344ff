/*
 * Fades the oil surface quad each frame based on the z acceleration. It does nothing when
 * Quad_Yumen or its Renderer was not found.
 */
using UnityEngine;

public class YumenController : MonoBehaviour {

	private GameObject yumenOfs = null;
	private Renderer yumenRenderer = null;

	// Use this for initialization
	void Start () {
		var go = GameObject.Find( "Quad_Yumen" );
		if( null != go ) {
			this.yumenRenderer = go.GetComponent<Renderer>();
			if( null == this.yumenRenderer ) {
				Debug.Log( "WARNING : yumenRendere が取得できませんでした" );
			}
		} else {
				Debug.Log( "WARNING : Quad_Yumen が見つかりませんでした" );

		}
	}
	
	// Update is called once per frame
	void Update () {

		if( null == this.yumenRenderer ) {
			return;
		}

		var acc = Accelerometer.Instance.Acceleration;

		float alpha = 0f;

		if( 1 <= -acc.z ) {
			alpha = 0f;
		}
		else if( 1 >= -acc.z ) {
			// Alpha is 1 + z, clamped to the range 0 to 0.5: a z of −0.8 gives 0.2, and a z of 0
			// or above gives 0.5.
			alpha = 1 + acc.z;
			alpha = 0.5f < alpha ? 0.5f : alpha;
			alpha = 0 > alpha ? 0 : alpha;
		} else {
			alpha = 0.5f;
		}
		this.yumenRenderer.material.color = new Color( 0.35f, 0.35f, 0.35f, alpha );
	}
}
