/*
 * Spawns copies of a prefab at random points inside a rectangle and launches each one by adding a
 * randomized velocity to its EffectBase. Each frame, Update first syncs the visibility and scale
 * of the optional TargetRect child. Then, while running, it adds up frame time until the interval
 * passes, rolls a percentage chance, and places and launches one instance. GameSceneController
 * drives it from outside by setting ejectionAngle and IsRunning on every game frame.
 */
using UnityEngine;

// エフェクト発生機
// ちょっと特殊なエフェクト発生機
[ExecuteInEditMode]
public class EffectGenerator : MonoBehaviour {

	[SerializeField]
	// 発生させるエフェクトオブジェクト
	private GameObject effectObject = null;

	[SerializeField]
	// エフェクト発生中？
	private bool isRunning = false;

	// タイマー
	private float timer = 0;

	// 生成距離
	[SerializeField]
	private float generatDistance = 2f;

	// 生成確率
	[SerializeField]
	private float probability = 100f / 3f;


	// 対象領域レクトオブジェクト
	private GameObject targetRectGameObj = null;

	// 対象領域の表示
	public bool isDispTargetRect = false;

	// 対象領域サイズ
	public Vector2 targetSize;



	// 発射角度
	public float ejectionAngle = 0f;

	// 発射ブレ幅
	public float ejectionAngleAberration = 0f;

	// 発射パワー
	public float ejectionPower = 0f;

	// 発射パワーブレ幅
	public float ejectionPowerAberration = 0f;



	// コンストラクタ
	public EffectGenerator() {

		// なし

	}


	// プロパティ
	public bool IsRunning {
		get {
			return this.isRunning;
		}
		set {
			this.isRunning = value;
		}
	}

	public float GeneratDistance {
		get {
			return this.generatDistance;
		}
		set {
			this.generatDistance = value;
		}
	}

	public float Probability {
		get {
			return this.probability;
		}
		set {
			this.probability = value;
		}
	}

	public float EjectionAngle {
		get {
			return this.ejectionAngle;
		}
		set {
			this.ejectionAngle = value;
		}
	}

	public float EjectionAngleAberration {
		get {
			return this.ejectionAngleAberration;
		}
		set {
			this.ejectionAngleAberration = value;
		}
	}

	public float EjectionPower {
		get {
			return this.ejectionPower;
		}
		set {
			this.ejectionPower = value;
		}
	}

	public float EjectionPowerAberration {
		get {
			return ejectionPowerAberration;
		}
		set {
			this.ejectionPowerAberration = value;
		}
	}


	// Use this for initialization
	void Start () {
		this.timer = 0;

		// 対象領域レクトオブジェクト
		var targetRectTrans = gameObject.transform.Find( "TargetRect" );
		if( null == targetRectTrans ) {
			return;
		}
		// Stays null when there is no child named TargetRect, which turns off the rectangle
		// display and moves the spawn centre to this object.
		this.targetRectGameObj = targetRectTrans.gameObject;

	}
	
	// Update is called once per frame
	void Update () {

		// 範囲表示のリクトオブジェクトを更新
		if( null != this.targetRectGameObj ) {
			if( true == this.isDispTargetRect ) {
				this.targetRectGameObj.SetActive( true );
				var trans = this.targetRectGameObj.GetComponent<Transform>();
				// Scales the rectangle to targetSize, so its drawn size matches the spawn area.
				trans.localScale = new Vector3( this.targetSize.x, this.targetSize.y, 0 );
			} else {
				this.targetRectGameObj.SetActive( false );
			}
		}


		// 動いていないなら何もしない
		if( false == this.IsRunning ) {
			return;
		}

		// 発生させるエフェクトオブジェクトが設定されていないなら何もしない
		if( null == this.effectObject ) {
			return;
		}

		// 生成距離が経過していないなら何もしない
		if( this.generatDistance > this.timer ) {
			// The frame on which timer reaches generatDistance adds nothing, and only the next
			// frame spawns. With the default of 2 at 60 fps, spawns are about 121 frames apart.
			this.timer += Time.deltaTime;
			return;
		}

		// タイマー初期化
		this.timer = 0f;

		// 抽選する
		float num = UnityEngine.Random.Range( 0f, 10000f ) / 100f;

		// 外れたら何もしない
		if( this.probability < num ) {
			// The roll is a percentage from 0 to 100, and a spawn happens when it does not exceed
			// probability. The default 33.3 spawns on about one roll in three. Because timer was
			// already reset, a miss still costs a full interval.
			return;
		}

		// エフェクトオブジェクト発生
		GameObject obj = (GameObject)Instantiate( this.effectObject );

		// 発生座標を指定エリア内にする
		float randX = UnityEngine.Random.Range( 0, this.targetSize.x ) - this.targetSize.x / 2;
		// Offsets run from -size/2 to +size/2 on each axis; for example, a width of 4 gives x
		// offsets from -2 to 2.
		float randY = UnityEngine.Random.Range( 0, this.targetSize.y ) - this.targetSize.y / 2;
		// Unlike NoodleGenerator, the spawn area is centred on the TargetRect child, or on this
		// object where there is none.
		var center = ( null != this.targetRectGameObj ) ? this.targetRectGameObj.transform.position : this.transform.position;
		obj.transform.position = new Vector3( center.x + randX, center.y + randY, 0);

		// 射出方向の乱れを設定
		EffectBase effectBase = obj.GetComponent<EffectBase>();
		if( null == effectBase ) {
			// Without EffectBase the instance cannot be given a velocity, so it is removed again.
			Destroy( obj.gameObject );
			return;
		}

		// 射出方向のブレを考慮した射出力を求める
		var vect = Vector3.zero;

		// ブレ幅 : 射出方向
		float ran = UnityEngine.Random.Range( -this.ejectionAngleAberration, this.ejectionAngleAberration );
		float rad = Mathf.Deg2Rad * ( this.ejectionAngle + ran );
		vect.x = Mathf.Sin( rad );
		// Angles are degrees measured from +Y toward +X: 0 gives (0, 1), straight up, and 90 gives
		// (1, 0).
		vect.y = Mathf.Cos( rad );

		// ブレ幅 : 射出力
		ran = UnityEngine.Random.Range( -this.ejectionPowerAberration, this.ejectionPowerAberration );
		float power = this.ejectionPower + ran;
		vect *= power;
		// Power is ejectionPower plus a random spread of ± ejectionPowerAberration, and a negative
		// total reverses the direction. The result is added to the instance's current Velocity
		// rather than replacing it.
		effectBase.Velocity += vect;
	}
}
