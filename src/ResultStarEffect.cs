/*
 * Pulses a sprite's alpha from 0 up to 1 and back over one second, then destroys its object. Start
 * destroys the object if it has no SpriteRenderer.
 */
using UnityEngine;

public class ResultStarEffect : EffectBase
{
	private float val = 0f;

	// Sprite Renderer
	private SpriteRenderer sprRender;


	//============================================
	// 初期化
	//============================================
	protected new void Start () {
		base.Start();
		val = 0f;
		sprRender = GetComponent<SpriteRenderer>();
		// 取得失敗
		if ( null == sprRender ) {
			Destroy(gameObject);
		}
	}

	//============================================
	// 処理
	//============================================
	protected new void Update () {
		base.Update();
		
		// val grows by 2 per second, so alpha peaks at val 1 (0.5 s) and the object is destroyed
		// at val 2 (1 s).
		val += Time.deltaTime * 2;
		
		// 0〜1の間でPing-Pong
		float ping = Mathf.PingPong( val, 1f );
		Color col = sprRender.color;
		col.a = ping;
		sprRender.color = col;

		// 値が2に達したら終了
		if ( 2f > val ) { return; }

		// 破棄
		Destroy(this.gameObject);
	}
}
