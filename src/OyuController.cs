/*
 * Animates one pouring stream. GameSceneController pushes the pour and overflow values through
 * SetYuState on every game frame. Update turns the stored width into the object's x scale and
 * visibility, and steps through 16 sprites every 1/30 s. Start must run first, since it builds the
 * sprite list in field order, spr01 to spr16.
 */
using UnityEngine;
using System.Collections.Generic;

public class OyuController : MonoBehaviour {

	// 一枚あたりの表示時間
	private const float FRAME = 30f / 900f;

	public UnityEngine.Sprite spr01;

	public UnityEngine.Sprite spr02;

	public UnityEngine.Sprite spr03;

	public UnityEngine.Sprite spr04;

	public UnityEngine.Sprite spr05;

	public UnityEngine.Sprite spr06;

	public UnityEngine.Sprite spr07;

	public UnityEngine.Sprite spr08;

	public UnityEngine.Sprite spr09;

	public UnityEngine.Sprite spr10;

	public UnityEngine.Sprite spr11;

	public UnityEngine.Sprite spr12;

	public UnityEngine.Sprite spr13;

	public UnityEngine.Sprite spr14;

	public UnityEngine.Sprite spr15;

	public UnityEngine.Sprite spr16;

	private UnityEngine.SpriteRenderer sprRenderer = null;

	// 切り替え画像のカウンタ
	private int sprCnt;

	// 切り替え画像リスト
	private List<UnityEngine.Sprite> sprList;

	// 油供給のタイミング
	private float timer = 0;



	// 油のサイズ変更
	private float yuScl = 0f;
	public void SetYuState( float dababa_, float dischargeValue_ ) {

		if( 0 >= dababa_ ) {
			this.yuScl = 0f;
			return;
		}

		// Width is the pour value times 5, plus the overflow, capped at 1. For example, a pour of
		// 0.07 and an overflow of 0.1 give 0.45. With no pour, the width is 0 whatever the
		// overflow.
		this.yuScl = dababa_ * 10f;

		// 半分くらいにする（油面調整）
		this.yuScl *= 0.5f;


		// 絞り切れなかった分はバツらせる
		if( 1f < dischargeValue_ ) {
			this.yuScl = 1;
		}

		// 垂れの分を足す
		this.yuScl += dischargeValue_;

		// 最大は 1 にしとく
		if( 1f <= this.yuScl ) {
			this.yuScl = 1;
		}

	} 



	// Use this for initialization
	void Start () {
		this.sprRenderer = this.gameObject.GetComponent<UnityEngine.SpriteRenderer>();

		this.sprCnt = 0;
		this.sprList = new List<Sprite>(){
			spr01,
			spr02,
			spr03,
			spr04,
			spr05,
			spr06,
			spr07,
			spr08,
			spr09,
			spr10,
			spr11,
			spr12,
			spr13,
			spr14,
			spr15,
			spr16
		};

		this.timer = 0;
		this.yuScl = 0;

	}
	
	// Update is called once per frame
	void Update () {

		// 油面サイズ更新
		var trans = this.gameObject.transform;
		var currScl = trans.localScale;
		// The stored width is stretched by 1.8, so the widest stream has an x scale of 1.8.
		currScl.x = this.yuScl * 1.8f;
		trans.localScale = currScl;

		if( 0 >= currScl.x ) {
			var sprRender = this.gameObject.GetComponent<UnityEngine.SpriteRenderer>();
			// A zero width hides the stream by making it fully transparent.
			sprRender.color = new Color( 0f, 0f, 0f, 0f );
		} else {
			var sprRender = this.gameObject.GetComponent<UnityEngine.SpriteRenderer>();
			sprRender.color = new Color( 1f, 1f, 1f, 1f );
		}


		this.timer += Time.deltaTime;
		if( OyuController.FRAME > this.timer ) {
			return;
		}
		
		// Subtracting FRAME keeps the leftover time, but the sprite advances at most one step per
		// frame.
		this.timer -= OyuController.FRAME;
		
		
		// 切り替え
		this.sprRenderer.sprite = this.sprList[ this.sprCnt ];
		
		// カウンタをインクリメント
		this.sprCnt = 16 <= ( this.sprCnt += 1 ) ? 0 : this.sprCnt;

	}
}
