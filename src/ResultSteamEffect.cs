/*
 * Pulses a sprite's alpha up and back down like the star effect, but over three seconds, then
 * destroys its object.
 */
using UnityEngine;

public class ResultSteamEffect : EffectBase
{
	private float value = 0f;

	// Sprite Renderer
	private SpriteRenderer sprRender;
	private Color col;


	//============================================
	// 初期化
	//============================================
	protected new void Start () {
		base.Start();
		
		value = 0f;
		sprRender = GetComponent<SpriteRenderer>();
		// 取得失敗
		if ( null == sprRender ) {
			Destroy(gameObject);
		}

		// 初期Color
		col = sprRender.color;
	}

	//============================================
	// 処理
	//============================================
	protected new void Update () {
		base.Update();
		
		// 変化時間をX秒に変更
		float x = 60.0f / 45.0f;
		// xx = (60/45)/2 ≈ 0.667 per second, so value reaches 1 (full alpha) at 1.5 s and 2 at 3
		// s, when the object is destroyed.
		float xx = x / 2f;
		
		value += Time.deltaTime * xx;
		
		// 0〜1の間でPing-Pong
		float ping = Mathf.PingPong( value, 1f );
		col.a = ping;
		sprRender.color = col;

		// 値が2に達したら終了
		if ( 2f > value ) { return; }

		// 破棄
		Destroy(this.gameObject);
	}
}
