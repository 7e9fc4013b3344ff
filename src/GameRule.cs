/*
 * Holds the rules of one round in which oil is poured out by tilting the device. Update runs once
 * per frame. It reads the tilt and acceleration from Accelerometer and derives the failure
 * threshold from the oil left. It then tracks the overflow level, computes the pour, scales that
 * pour from a per-1/60 s rate by frame time, and drains it: at 60 fps a pour of 0.07 drains 4.2
 * per second. On failure or empty oil it writes the result to GameData, sets IsGameEnd and ignores
 * later calls.
 */
using UnityEngine;

// ゲームのルール
public class GameRule {

	// 残油量の初期値
	public const float INIT_YU_AMOUNT = 100f;

	// 各定数
	private const float BASE_LIMIT = 1.1f;
	private const float FIRST_LIMIT = 0.65f;
	private const float LIMIT_SOKOAGE = 0.05f;
	private const float NO_FAIL = 1.07f;
	private const float DABABA_LIMIT = 0.1f;
	private const float BASE_DABABA = 0.02f;
	private const float URAWAZA = 1.1f;
	private const float KASOKU_FACTOR = 4;
	private const float BEST_RANGE = 0.02f;
	private const float DISCHARGE = 0.25f;
	private const float ADD_DISCHARGE = 0.009f;
	private const float SUB_DISCHARGE = 0.0025f;
	private const float MAX_DISCHARGE = 0.3f;
	private const float MIN_DISCHARGE = 0f;

	// メンバ変数
	private bool isGameEnd = false;
	/// <summary>
	/// These two fields are written only by GetDababaValue, as a side effect. They hold the
	/// distance from 1.835 and a label for which branch was taken.
	/// </summary>
	public float dababaRad = 0;
	public string dabaStr;
	private float _rad = 0f;
	private float _magnitude = 0f;
	/// <summary>
	/// Only Update sets this, and only to true, so a failure lasts for the rest of this object's
	/// life.
	/// </summary>
	private bool _isFailure = false;
	private float _limit = 0f;
	private float _dababa = 0f;
	private float _dischargeValue = 0f;
	private LimitedValueF _yuAmount = null;

	private float _clearTime = 0;
	private GameObject _debugLog;
	 
	// コンストラクタ
	public GameRule() {

		Debug.Log( "Constructor GameRule" );

		// メンバ変数を初期化
		this.isGameEnd = false;
		this._rad = 0f;
		this._magnitude = 0f;
		this._isFailure = false;
		this._limit = 0;
		this._dababa = 0;
		this._dischargeValue = 0f;
		this._yuAmount = new LimitedValueF( 0, INIT_YU_AMOUNT, INIT_YU_AMOUNT );
		this._clearTime = 0;

		this._debugLog = GameObject.Find( "Text_DebugLog" );
	}

	// ゲーム終了フラグ
	public bool IsGameEnd {
		get { return this.isGameEnd; }
	}

	// 傾き
	public float Rad {
		get {
			return this._rad;
		}
	}

	// 量
	public float Magnitude {
		get {
			return this._magnitude;
		}
	}

	// 失敗フラグ
	public bool IsFailure {
		get {
			return this._isFailure;
		}
	}

	// 限界値
	public float Limit{
		get {
			return this._limit;
		}
	}

	// ダバ！
	public float Dababa{
		get {
			return this._dababa;
		}
	}

	// 溢れる油の溢れ量
	public float DischargeValue {
		get {
			return this._dischargeValue;
		}
	}

	// 残油量
	public float YuAmount {
		get {
			if( null == this._yuAmount ) {
				return 0;
			}
			return this._yuAmount.Value;
		}
	}

	// 判定限界を取得
	// 油の量に応じて限界値を変える
	private float GetLimit( float yuAmount_ ) {

		float limit = yuAmount_ / INIT_YU_AMOUNT;
			// The limit grows as oil runs out: full oil (100) gives 0.65, 50 gives 0.875 and empty
			// gives 1.1.
			limit = BASE_LIMIT - ( BASE_LIMIT - FIRST_LIMIT ) * limit;

		return limit;
	}

	// 溢れる油の溢れ量を取得
	private float GetDischarge( Vector3 accelerometer_, float limit_, float dischargeValue_ ) {

		float dischargeValue = dischargeValue_;
		// Rises by 0.009 per call while acceleration y is within 0.25 of the limit, capped at 0.3.
		// Otherwise it falls by 0.0025 per call, floored at 0. These steps are per frame and are
		// not scaled by time.
		if( limit_ - DISCHARGE < accelerometer_.y ) {
			dischargeValue += ADD_DISCHARGE;
			if( MAX_DISCHARGE < dischargeValue ) {
				dischargeValue = MAX_DISCHARGE;
			}
		} else {
			dischargeValue -= SUB_DISCHARGE;
			if( MIN_DISCHARGE >= dischargeValue ) {
				dischargeValue = MIN_DISCHARGE;
			}
		}

		return dischargeValue;
	}

	// dababa! を取得
	// 加速度と傾きから計算する
	private float GetDababaValue( Vector3 accelerometer_, float rad_, float yuAmount_ ) {
		
		if( DABABA_LIMIT >= accelerometer_.y ) {
			return 0;
		}

		float result = 0;

		float up = accelerometer_.y - DABABA_LIMIT;

		// Example: y of 0.6 with full oil gives up = 0.5, and 0.02 + 0.1 × 0.5 = 0.07.
		result = BASE_DABABA + DABABA_LIMIT * ( up * ( yuAmount_ / INIT_YU_AMOUNT ) );

		float dir = Mathf.Abs( 1.835f - rad_ );
		this.dababaRad = dir;

		// Within 0.02 of 1.835 the value is kept whole. Up to 0.85 away it is reduced by that
		// distance, so 0.3 away keeps 70%. Any further away, only 15% remains.
		if( dir < BEST_RANGE ) {

			// ベストポジションにいた
			this.dabaStr = "JUST";

		} else if( dir < 0.85f ) {

			// それ以外
			result -= result * dir;
			this.dabaStr = " -- 1 -- ";

		} else {
		
			result *= 0.15f;
			this.dabaStr = " -- 2 -- ";

		}

		// 加速している
		if( URAWAZA < accelerometer_.y ) {
			// An acceleration y above 1.1 multiplies whatever the angle branch left by 4.
			result *= KASOKU_FACTOR;
		}

		return result;
	}

	// アップデート
	public void Update() {

		// ゲームが終了したので何もしない
		if( true == this.isGameEnd ) {
			return;
		}

		// 傾きを取得
		this._rad = Accelerometer.Instance.GetRadian();

		// 量を取得
		this._magnitude = Accelerometer.Instance.GetMagnitude();

		// 残油量から判定上限を取得
		this._limit = GetLimit( this._yuAmount.Value );

		// 垂れてくる油の溢れ量を取得
		this._dischargeValue = GetDischarge( Accelerometer.Instance.Acceleration, this._limit, this._dischargeValue );

		// 画面タップで判定の上限を上げる
		if( 0 < Input.touchCount ) {
			// Touching raises the limit by 5%, for example from 0.65 to 0.6825. The touched limit
			// reaches NO_FAIL (1.07) only when the base limit is about 1.019 or more, that is,
			// with roughly 18 or less oil left. From then on, touching skips the failure check
			// entirely.
			this._limit += this._limit * LIMIT_SOKOAGE;
		}

		// 画面をタップしている && 限界値が NO_FAIL 以上ならば何もしない
		if( 0 < Input.touchCount && NO_FAIL <= this._limit ) {

		} else if( this._limit < Accelerometer.Instance.Acceleration.y ) {
			// 判定上限以上は失敗！
			this._isFailure = true;
		}

		// パダパーの処理
		// 加速度と傾きをもとに値を取得する
		this._dababa = GetDababaValue( Accelerometer.Instance.Acceleration, this._rad, this._yuAmount.Value );

		// 減っている最中なら SE を追加
		if( 0f < this._dababa ) {

			if( false == SingletonMonoBehaviour<SoundManager>.Instance.IsPlayingSE( "PY_SE_01" ) ) {
				// The loop is started only when it is not already playing, so it does not restart
				// every frame.
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( "PY_SE_01", true );
			}

		} else {

			// 減っていないなら SE を止める
			SingletonMonoBehaviour<SoundManager>.Instance.StopSE( "PY_SE_01" );

		}

		// １フレームあたりの減算量に変換する
		this._dababa = this._dababa * 60 * Time.deltaTime;

		// 残油量を減らす
		this._yuAmount.Update( -this._dababa );

		// 失敗フラグが立っているなら
		if( true == this._isFailure ) {

			// 失敗

			// 油が垂れる音を止める
			SingletonMonoBehaviour<SoundManager>.Instance.StopSE( "PY_SE_01" );

			// シズル感出す為に SE を鳴らす
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( "PY_SE_05", false );

			// ランダムでボイスを鳴らす
			if( 5000 < UnityEngine.Random.Range( 0, 10000 ) ) {
				// Range with int bounds excludes 10000, so each voice is picked about half the
				// time.
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( "Voice_00", false );
			} else {
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( "Voice_01", false );
			}

			// ゲーム終了
			SingletonMonoBehaviour<GameData>.Instance.IsFailure = this._isFailure;
			SingletonMonoBehaviour<GameData>.Instance.Time = this._clearTime;
			this.isGameEnd = true;

			return;
		}

		// 油が 0 より多いならゲームを継続
		if( 0f < this._yuAmount.Value ) {

			// Clear time grows only on frames that end with oil left, so it measures time survived
			// until failure or until the oil runs out.
			this._clearTime += Time.deltaTime;

		} else {

			// 油が枯渇した

			// 油が垂れる音を止める
			SingletonMonoBehaviour<SoundManager>.Instance.StopSE( "PY_SE_01" );

			// ゲーム終了
			SingletonMonoBehaviour<GameData>.Instance.IsFailure = this._isFailure;
			// IsFailure is always false here, because the failure branch has already returned.
			SingletonMonoBehaviour<GameData>.Instance.Time = this._clearTime;
			this.isGameEnd = true;

		}



		return;
	}
}
