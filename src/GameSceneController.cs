/*
 * Runs the game scene as a state machine that moves one step per Update. The three setup states
 * each last a single frame, and GAME runs the rules and mirrors their outputs onto the scene.
 * WAIT_INIT and WAIT play the two-second ending, and END_INIT starts the move to the Result scene.
 * Start finds the scene objects by name beforehand and keeps the screen awake until that move. The
 * GameRule created in ENTRY_INIT supplies every tilt, pour and oil value used here.
 */
using UnityEngine;

public class GameSceneController : MonoBehaviour {

	// どんぶり揺れ係数
	private const float YURE_FACT = 0.015f;

	// どんぶり揺れ周期
	private const float YURE_CYCLE = 0.15f;

	// 油面上昇係数
	private const float SETBACK_FACT = 0.035f;

	// 演出カット時間
	private const float WAIT = 2f;

	// 状態管理
	private enum STATE {
		ENTRY_INIT,
		ENTRY,
		GAME_INIT,
		GAME,
		WAIT_INIT,
		WAIT,
		END_INIT,
		END,
	}
	private STATE state = STATE.ENTRY_INIT;

	// ルールクラス
	private GameRule rule = null;

	// 湯気ベース
	private GameObject steamOfset = null;

	// 湯気ジェネレータ
	private EffectGenerator steameGenerator = null;

	// 油ベース
	private GameObject oyuOffset01 = null;
	private GameObject oyuOffset02 = null;
	private GameObject oyuOffset03 = null;

	// 油コントローラ
	private OyuController oyuCtrl01 = null;
	private OyuController oyuCtrl02 = null;
	private OyuController oyuCtrl03 = null;

	// どんぶりの揺れ動き
	private float yure = 0;

	// 油面ベース
	private GameObject yumenOfs = null;

	// 油面スタート位置
	private Vector3 yumenStartPos = Vector3.zero;

	// 油面
	private GameObject yumen = null;

	// 枠絵
	private GameObject waku = null;

	// ヌードル発生器
	private NoodleGenerator noodleGenerator = null;

	// べコン回数
	private float becomVal;

	// べコン回数の画像
	private SpriteRenderer becomSprRender;

	// カットインシーン用の待機時間
	private LimitedValueF wait = null;

	// デバッグ表記
	private GameObject debugLog = null;

	// オブジェクトを見つける
	private static GameObject FindEx( string name_ ) {
		GameObject ret = GameObject.Find( name_ );
		if( null == ret ) {
			Debug.Log( "WARNING : " + name_ + " が見つかりませんでした" );
			return null;
		}
		return ret;
	}

	/// <summary>
	/// Finds the object by name and returns its T component. If either the object or the component
	/// is missing, it logs a warning and returns null.
	/// </summary>
	private static T GetComponetEx<T>( string name_ ) where T : UnityEngine.Object {

		GameObject ret = FindEx( name_ );
		if( null == ret ) {
			return null;
		}
		T cmp = ret.GetComponent<T>();
		if( null == cmp ) {
			Debug.Log( "WARNING : " + name_ + " から " + typeof( T ).ToString() + " が見つかりませんでした" );
			return null;
		}
		return cmp;
	}

	// スタート関数
	void Start () {
		Debug.Log( "Start Game" );

		// 湯気ベース
		this.steamOfset = FindEx( "Obj_SteamOfs" );

		this.steameGenerator = GetComponetEx<EffectGenerator>( "Obj_EffectGenerator" );

		// 油ベース
		this.oyuOffset01 = FindEx("Obj_OyuOfs01" );
		this.oyuOffset02 = FindEx("Obj_OyuOfs02" );
		this.oyuOffset03 = FindEx("Obj_OyuOfs03" );

		this.oyuCtrl01 = GetComponetEx<OyuController>( "Spr_Oyu01" );
		this.oyuCtrl02 = GetComponetEx<OyuController>( "Spr_Oyu02" );
		this.oyuCtrl03 = GetComponetEx<OyuController>( "Spr_Oyu03" );

		// 油面
		this.yumenOfs = FindEx( "Obj_YumenOfs" );

		this.yumen = FindEx( "Quad_Yumen" );
		// This starting local position is the base from which the GAME state raises the surface as
		// oil drains.
		if( null != this.yumen ) {
			// 油面のスタート座標を取っておく
			this.yumenStartPos = this.yumen.transform.localPosition;
		}

		// 枠絵
		this.waku = FindEx("Spr_Waku" );

		// ベコン系
		this.becomVal = 0;
		this.becomSprRender = GetComponetEx<SpriteRenderer>( "Spr_Becom" );

		// ヌードル発生器
		this.noodleGenerator = GetComponetEx<NoodleGenerator>( "Obj_NudleGenerator" );

		// デバッグテキスト
		this.debugLog = GameObject.Find( "Text_DebugLog" );


		// ADG 非表示
		ADGUnitySDK.hideADG();

		// スリープしないように
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		this.state = STATE.ENTRY_INIT;
	}
	
	void Update(){
		switch( this.state ) {
		case STATE.ENTRY_INIT:

			this.rule = new GameRule();

			this.state = STATE.ENTRY;
			break;

		case STATE.ENTRY:


			this.state = STATE.GAME_INIT;
			break;

		case STATE.GAME_INIT:

			this.state = STATE.GAME;
			break;
	
		case STATE.GAME:

			// アップデートしてもらいます
			this.rule.Update();


			// 湯気発生器
			// 左が 1 右が -1

			// 傾きを取ってくる
			float steamrad = Mathf.Rad2Deg * this.rule.Rad - 90f;

			// 設定しちゃう
			if( null != this.steamOfset ) {
				// Rad is in radians; converting to degrees and subtracting 90 makes a Rad of π/2
				// give a rotation of 0°.
				this.steamOfset.transform.eulerAngles = new Vector3( 0, 0, steamrad );
			}

			// 傾きを取ってくる
			float stemEjcRad = Mathf.Rad2Deg * -this.rule.Rad - 90;

			// 発射設定
			if( null != this.steameGenerator ) {
				// The ejection angle uses the negated tilt. For example, a Rad of π/2 gives −180°,
				// which EffectGenerator turns into the direction (0, −1).
				this.steameGenerator.ejectionAngle = stemEjcRad;
			}

			// 湯気の発生切り替え
			if( null != this.steameGenerator ) {
				// Steam is emitted only on frames where the rule reports oil pouring out.
				if( 0f >= this.rule.Dababa ) {
					this.steameGenerator.IsRunning = false;
				} else {
					this.steameGenerator.IsRunning = true;
				}
			}

			// 油の発生
			// パダパー値をよしなに表示してくれたまへ
			this.oyuCtrl01.SetYuState( this.rule.Dababa, this.rule.DischargeValue );
			// All three streams receive the same pour and overflow values, and below they get the
			// same rotation.
			this.oyuCtrl02.SetYuState( this.rule.Dababa, this.rule.DischargeValue );
			this.oyuCtrl03.SetYuState( this.rule.Dababa, this.rule.DischargeValue );


			// 傾きを取ってくる
			float rad = Mathf.Rad2Deg * this.rule.Rad - 90f;

			// 設定しちゃう
			if( null != this.oyuOffset01 && null != this.oyuOffset02 && null != this.oyuOffset03 ) {
				this.oyuOffset01.transform.eulerAngles = new Vector3( 0, 0, rad );
				this.oyuOffset02.transform.eulerAngles = new Vector3( 0, 0, rad );
				this.oyuOffset03.transform.eulerAngles = new Vector3( 0, 0, rad );
			}



			// 油面傾き
			if( null != this.yumenOfs ) {

				// 揺れを取ってくるが
				float yureRad = Mathf.Sin( yure ) * YURE_FACT * ( this.rule.YuAmount / GameRule.INIT_YU_AMOUNT );
				// The wobble amplitude is 0.015 rad (about 0.86°) at full oil and shrinks in
				// proportion to the oil left, reaching 0 when empty. The phase advances 0.15 rad
				// per frame, not per second.
				yureRad = Mathf.Rad2Deg * yureRad;

				// 揺れるぞー
				this.yure += YURE_CYCLE;


				// 傾きを取ってくる
				float yumenRad = Mathf.Rad2Deg * this.rule.Rad - 90f;

				// 設定しちゃう
				this.yumenOfs.transform.eulerAngles = new Vector3( 0, 0, yumenRad + yureRad );
			}


			// 油面の位置調整
			if( null != this.yumen ) {
				var pos = this.yumenStartPos;

				// Each unit of oil drained raises the surface by 0.035 in local y: losing half the
				// oil lifts it 1.75, and losing all of it lifts it 3.5.
				float setback = GameRule.INIT_YU_AMOUNT - this.rule.YuAmount;
				setback *= SETBACK_FACT;

				pos.y += setback;
				this.yumen.transform.localPosition = pos;
			}



			// ゲーム終わったら次にいきますよ～
			if( true == this.rule.IsGameEnd ) {
				// The rule writes its result to GameData on the same frame it sets IsGameEnd, so
				// WAIT_INIT reads the correct IsFailure.
				this.state = STATE.WAIT_INIT;
			}

			break;

		case STATE.WAIT_INIT:
			// 演出カットのための待機時間
			this.wait = new LimitedValueF( 0f, WAIT, WAIT );

			// ヌードル発生
			if( true == SingletonMonoBehaviour<GameData>.Instance.IsFailure ) {
				// The IsRunning setter also sets the generator's timer to its interval, so the
				// first noodle batch comes on its next Update.
				this.noodleGenerator.IsRunning = true;
			}

			// 衝撃によっては油パナパナせぬように素早く無効化
			this.oyuOffset01.SetActive( false );
			this.oyuOffset02.SetActive( false );
			this.oyuOffset03.SetActive( false );

			// 油面を非表示に
			this.yumenOfs.SetActive( false );

			// ドンブリ
			this.waku.SetActive( false );

			this.state = STATE.WAIT;

			break;

		case STATE.WAIT:

			// wait starts at WAIT (2 s) and is lowered by the frame time on each frame.
			this.wait.Update( -Time.deltaTime );

			// レベルによって演出を分ける
			if( GameData.LEVEL.LV_TATSUJIN == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ||
				GameData.LEVEL.LV_SENNIN == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ||
				GameData.LEVEL.LV_KAMI == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ||
				GameData.LEVEL.LV_KAMIGOE == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ) {

				// becomVal climbs from 0 to 2 at 2 per second. PingPong therefore fades the
				// sprite's alpha in to 1 over 0.5 s and back to 0 by 1 s. Once becomVal is clamped
				// at 2, the alpha stays at 0.
				if( 2f >= this.becomVal ) {

					// 2回目からはSEはなし
					if( 0 >= this.becomVal ) {
						// The sound plays only on the first frame of the fade, while becomVal is
						// still 0.
						SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( "PY_SE_07", false );
					}

					this.becomVal += Time.deltaTime * 2f;
					if( 2f <= this.becomVal ) {
						this.becomVal = 2f;
					}

					float alpha = Mathf.PingPong( this.becomVal, 1f );

					Color becomColor = this.becomSprRender.color;
					becomColor.a = alpha;
					this.becomSprRender.color = becomColor;
				}
			}

			// 待機時間  
			if( 0f < this.wait.Value ) {
				break;
			}

			this.state = STATE.END_INIT;
			break;

		case STATE.END_INIT:
			// Result シーンに移行
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( "Result", 0.5f );

			// スリープを再開させる
			Screen.sleepTimeout = SleepTimeout.SystemSetting;

			// END does nothing, so the scene load and the sleep reset above run only once.
			this.state = STATE.END;
			break;

		case STATE.END:
			break;
		}
	}
}
