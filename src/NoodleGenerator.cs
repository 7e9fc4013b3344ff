/*
 * Spawns batches of a prefab at random points in a rectangle around this object and launches each
 * instance through its EffectBase velocity. It can run for a limited or unlimited number of ticks.
 * Each Update refreshes the optional rectangle display. Then, while running, it waits out the
 * interval, uses up one tick of generateNumOfTime, and makes numOfGenerate independent spawn
 * attempts.
 */
using UnityEngine;

// エフェクト発生機
// ちょっと特殊なエフェクト発生機
[ExecuteInEditMode]
public class NoodleGenerator : MonoBehaviour {

	[SerializeField]
	// 発生させるエフェクトオブジェクト
	private GameObject effectObject = null;

	[SerializeField]
	// エフェクト発生中？
	private bool isRunning = false;

	// タイマー
	private float timer = 0;



	[SerializeField]
	// 対象領域レクトオブジェクト
	private GameObject targetRectObj = null;

	// 生成する回数
	[SerializeField]
	private int generateNumOfTime = -1;



	// 発射角度
	[SerializeField]
	private float ejectionAngle = 0f;

	// 発射ブレ幅
	[SerializeField]
	private float ejectionAngleAberration = 0f;

	// 発射パワー
	[SerializeField]
	private float ejectionPower = 0f;

	// 発射パワーブレ幅
	[SerializeField]
	private float ejectionPowerAberration = 0f;

	// 生成距離
	[SerializeField]
	private float generatDistance = 0.1f;

	// 生成確率
	[SerializeField]
	private float generatProbability = 100f / 3f;

	// 一回の生成数
	[SerializeField]
	private int numOfGenerate = 1;

	// 対象領域サイズ
	[SerializeField]
	private Vector2 targetSize = new Vector2( 2, 2 );

	// 対象領域の表示
	[SerializeField]
	private bool isDispTargetRect = false;


	// コンストラクタ
	public NoodleGenerator() {

		// なし

	}


	// プロパティ
	public bool IsRunning {
		get {
			return this.isRunning;
		}
		set {
			// Setting IsRunning either way also sets timer to generatDistance, so the next running
			// Update spawns at once instead of waiting.
			this.isRunning = value;

			// 再開する場合は少し待たせる
			this.timer = this.generatDistance;
		}
	}

	public int GenerateNumOfTime {
		get{
			return this.generateNumOfTime;
		}
		set{
			this.generateNumOfTime = value;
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

	public float GeneratProbability {
		get {
			return this.generatProbability;
		}
		set {
			this.generatProbability = value;
		}
	}

	public int NumOfGenerate {
		get {
			return this.numOfGenerate;
		}
		set {
			this.numOfGenerate = value;
		}
	}

	public bool IsDispTargetRect {
		get {
			return this.isDispTargetRect;
		}
		set {
			this.isDispTargetRect = value;

		}
	}

	public Vector2 TargetSize {
		get {
			return this.targetSize;
		}
		set {
			this.targetSize = value;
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

		// すぐにでないように少し待たせる
		this.timer = this.generatDistance;
	}
	
	// Update is called once per frame
	void Update () {

		// 範囲表示のリクトオブジェクトを更新
		if( null != this.targetRectObj ) {
			if( true == this.isDispTargetRect ) {
				this.targetRectObj.SetActive( true );
				var trans = this.targetRectObj.GetComponent<Transform>();
				trans.localScale = new Vector3( this.targetSize.x, this.targetSize.y, 0 );
			} else {
				this.targetRectObj.SetActive( false );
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
			// The interval is in seconds; the default of 0.1 gives a tick about every 0.1 s plus
			// one frame.
			this.timer += Time.deltaTime;
			return;
		}

		// タイマー初期化
		this.timer = 0f;

		// 生成回数終了なら何もしない
		if( this.generateNumOfTime == 0 ) {
			// timer is reset before this check, so a generator with no ticks left keeps cycling
			// its timer but never spawns.
			return;
		}

		// -1 は只管生成
		if( 1 <= this.generateNumOfTime ) {
			// Only positive counts are used up; -1 or any other negative value never reaches 0, so
			// spawning goes on forever. A count of 3 runs three ticks (3→2, 2→1, 1→0) and then
			// stops. A tick is used up even if every attempt in it misses.
			this.generateNumOfTime -= 1;

			// 0 以下は 0 に補正
			this.generateNumOfTime = 0 >= this.generateNumOfTime ? 0 : this.generateNumOfTime;
		}



		// エフェクトを生成
		System.Action CreateEffect = () => {

			// 抽選する
			float num = UnityEngine.Random.Range( 0f, 10000f ) / 100f;

			// 外れたら何もしない
			if( this.generatProbability < num ) {
				// Each attempt rolls its own percentage, so 5 attempts at the default 33.3 give
				// about 1.7 instances per tick.
				return;
			}

			// エフェクトオブジェクト発生
			GameObject obj = (GameObject)Instantiate( this.effectObject );

			// 発生座標を指定エリア内にする
			float randX = UnityEngine.Random.Range( 0, this.targetSize.x ) - this.targetSize.x / 2;
			float randY = UnityEngine.Random.Range( 0, this.targetSize.y ) - this.targetSize.y / 2;
			// The spawn area is always centred on this object; the rectangle object only displays
			// it.
			obj.transform.position = new Vector3( this.transform.position.x + randX, this.transform.position.y + randY, 0);

			// 射出方向の乱れを設定
			EffectBase effectBase = obj.GetComponent<EffectBase>();
			if( null == effectBase ) {
				Destroy( obj.gameObject );
				return;
			}

			// 射出方向のブレを考慮した射出力を求める
			var vect = Vector3.zero;

			// ブレ幅 : 角度

			// 射出方向設定
			float ran = UnityEngine.Random.Range( -this.ejectionAngleAberration, this.ejectionAngleAberration );
			float rad = Mathf.Deg2Rad * ( this.ejectionAngle + ran );
			vect.x = Mathf.Sin( rad );
			// Angles are degrees from +Y toward +X: 0 launches straight up and 180 straight down.
			vect.y = Mathf.Cos( rad );

			// ブレ幅 : 射出力

			// 射出力を求める
			ran = UnityEngine.Random.Range( -this.ejectionPowerAberration, this.ejectionPowerAberration );

			float power = this.ejectionPower + ran;

			// 射出力を設定

			vect *= power;
			// Power varies by ± ejectionPowerAberration, and the result is added to the instance's
			// existing Velocity.
			effectBase.Velocity += vect;


			// ソーティング
			SpriteRenderer sprRender = obj.GetComponent<SpriteRenderer>();
			if( null == sprRender ) {
				// An instance without a SpriteRenderer is removed, even though its velocity was
				// already set.
				Destroy( obj.gameObject );
				return;
			}
			sprRender.sortingOrder = 0;

		};

		// 射出回数分
		for( int i = 0; this.numOfGenerate > i; i++ ) {

			CreateEffect();
		}

	}
}
