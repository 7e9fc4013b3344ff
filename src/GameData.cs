using UnityEngine;


/**
 * @brief		ゲームデータを管理する
 */
public class GameData : SingletonMonoBehaviour<GameData>
{
	/** 一般までの時間 */
	private const float TIME_IPPAN = 39f;

	/** 達人までの時間 */
	private const float TIME_TATSUJIN = 37f;

	/** 仙人までの時間 */
	private const float TIME_SENNIN = 36f;

	/** 神までの時間 */
	private const float TIME_KAMI = 35.1f;

	/** 神超えまでの時間 */
	private const float TIME_KAMIGOE = 34.99f;

	/** 失敗の判定 */
	private bool isFailure;

	/** タイム */
	private float time;


	/**
	 * ## 失敗の判定 [プロパティ]
	 * @return null
	 * @param[out]  プロパティ設定値
	 */
	public bool IsFailure {
		get {
			return isFailure;
		}
		set {
			isFailure = value;
		}
	}


	/**
	 * ## タイム [プロパティ]
	 * @return null
	 * @param[out]  プロパティ設定値
	 */
	public float Time {
		get {
			return time;
		}
		set {
			time = value;
		}
	}
	

	/**
     * @brief      初期呼出し
     */
	new protected void Awake()
	{
		base.Awake();
		if(this != Instance) return;

		isFailure = false;
		time = 0;
		// The object is kept across scene loads so the failure flag and time reach later scenes.
		DontDestroyOnLoad(gameObject);
	}


	/**
	 * @biref		現在のリザルトレベルを取得する
	 */
	public LEVEL GetLevel()
	{
		if (isFailure)
			return LEVEL.LV_NON;

		// The fastest threshold is checked first, so the first match is the best rank. For
		// example, 35.05 misses 34.99 but meets 35.1, giving LV_KAMI, and 39.5 gives LV_SHIROUTO.
		if (TIME_KAMIGOE >= time)
			return LEVEL.LV_KAMIGOE;

		if (TIME_KAMI >= time)
			return LEVEL.LV_KAMI;

		if (TIME_SENNIN >= time)
			return LEVEL.LV_SENNIN;

		if (TIME_TATSUJIN >= time)
			return LEVEL.LV_TATSUJIN;

		if (TIME_IPPAN >= time)
			return LEVEL.LV_IPPAN;

		return LEVEL.LV_SHIROUTO;
	}


	/**
	 * 結果レベル
	 */
	public enum LEVEL
	{
		LV_NON = 0,			// 不明
		LV_SHIROUTO,		// 素人
		LV_IPPAN,			// 一般
		LV_TATSUJIN,		// 達人
		LV_SENNIN,			// 仙人
		LV_KAMI,			// 神
		LV_KAMIGOE,			// 神超え

		/// <summary>
		/// This is a count, not a rank, and GetLevel never returns it.
		/// </summary>
		NUM_RESULT_LEVEL,	// 結果の数
	}
}
