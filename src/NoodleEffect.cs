using UnityEngine;

// ヌードルのエフェクト
public class NoodleEffect : EffectBase {

	// エフェクトスプライト
	[SerializeField]
	private UnityEngine.Sprite type0 = null;

	[SerializeField]
	private UnityEngine.Sprite type1 = null;

	[SerializeField]
	private UnityEngine.Sprite type2 = null;

	// 消える位置の閾値
	private float LIMIT	= 8f;

	// コンストラクタ
	public NoodleEffect() {

		// なし

	}

	// Use this for initialization
	protected void Start () {
		base.Start();

		// スプライトレンダラ取得
		var sr = this.GetComponent<SpriteRenderer>();

		// 種類選択
		int ran = UnityEngine.Random.Range( 0, 29999 ) / 10000;
		switch( ran ) {
		case 0 :
			sr.sprite = this.type0;
			break;
		case 1 :
			sr.sprite = this.type1;
			break;
		case 2 :
			sr.sprite = this.type2;
			break;
		}
	}
	
	// Update is called once per frame
	protected void Update () {
		base.Update();

		// Noodles are destroyed only once they rise to world y 8 or above.
		if( this.LIMIT > this.transform.position.y ) {
			return;
		}

		Destroy( this.gameObject );
	}
}
