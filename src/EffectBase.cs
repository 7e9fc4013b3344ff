using UnityEngine;

// エフェクトのベースクラス
public class EffectBase : MonoBehaviour {

	// 速度を積めておきます
	private Vector3 velocity = Vector3.zero;

	// プロパティ
	public Vector3 Velocity {
		get {
			return this.velocity;
		}
		set {
			this.velocity = value;
		}
	}

	// コンストラクタ
	public EffectBase() {

		// なし

	}

	// Use this for initialization
	protected void Start () {

	}
	
	// Update is called once per frame
	protected void Update () {

		// 速度を更新しておきます
		this.transform.position += this.velocity * Time.deltaTime;
	}
}
