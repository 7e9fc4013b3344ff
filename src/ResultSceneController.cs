/*
 * Builds the result screen from the shared GameData. It picks a background sprite (the failure
 * picture, otherwise one per level) and shows the time unless the level is LV_NON or LV_SHIROUTO.
 * It starts the star and steam generators for LV_TATSUJIN, LV_SENNIN and LV_KAMI, and plays a
 * voice on failure. Start also places and shows the ADG banner. Update waits for a touch, then
 * hides the banner and fades to the Continue scene, only once because of isNext.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResultSceneController : MonoBehaviour {
	private const string FAILE_PIC_NAME = "result_04";

	private bool isNext;	
	/// <summary>
	/// Every level reaching the lookup must have an entry here; a level without one throws
	/// KeyNotFoundException, so LV_NON on a non-failed round would fail.
	/// </summary>
	private Dictionary<GameData.LEVEL,string> RESULT_PIC_NAME_DIC = new Dictionary<GameData.LEVEL,string>()
	{
		{ GameData.LEVEL.LV_SHIROUTO, "result_03" },
		{ GameData.LEVEL.LV_IPPAN,    "result_02" },
		{ GameData.LEVEL.LV_TATSUJIN, "result_01" },
		{ GameData.LEVEL.LV_SENNIN,   "result_05" },
		{ GameData.LEVEL.LV_KAMI,     "result_06" },
		{ GameData.LEVEL.LV_KAMIGOE,  "result_07" }
	};

	// エフェクト
	private EffectGenerator starGenerator;
	private EffectGenerator steamGenerator;

	//============================================
	// 初期化
	//============================================
	void Start () {
		Debug.Log("Start Result");
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		ADGUnitySDK.changeLocationADG("CENTER","TOP");
		ADGUnitySDK.showADG();

		


		// 状態に応じてリソースを変更
		string picName = string.Empty;
		// Failure takes precedence over level, so a failed round never reaches the dictionary
		// lookup.
		if ( SingletonMonoBehaviour<GameData>.Instance.IsFailure ) {
			// 失敗
			picName = FAILE_PIC_NAME;
		} else {
			// レベル
			GameData.LEVEL lv = SingletonMonoBehaviour<GameData>.Instance.GetLevel();
			picName = RESULT_PIC_NAME_DIC[ lv ];
		}

		// If no sprite by that name loads, Image_BG keeps the background it already has.
		Sprite resPic = Resources.Load<Sprite>( picName );
		// （リソース取得できたら）
		if ( null != resPic ) {
			GameObject bgImgObj = GameObject.Find("Image_BG");
			Image bgImage = bgImgObj.GetComponent<Image>();
			bgImage.sprite  = resPic;
		}

		// 結果タイム
		GameObject timeObj   = GameObject.Find("Text_Time");
		Text timeTxt = timeObj.GetComponent<Text>();
		// Format ".##" rounds to two decimals and drops trailing zeros: 12.345 gives "12.35
		// Seconds", and 0.5 gives ".5 Seconds".
		timeTxt.text = SingletonMonoBehaviour<GameData>.Instance.Time.ToString(".##") + " Seconds";
		
		// Level:なしとLevel:素人は結果を見せない
		if ( GameData.LEVEL.LV_NON == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ||
			GameData.LEVEL.LV_SHIROUTO == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ) {
			timeObj.SetActive( false );
		}

		// エフェクト
		GameObject starObj   = GameObject.Find("ResultStarEffectGenerator");
		starGenerator = starObj.GetComponent<EffectGenerator>();
		// LV_KAMIGOE is not in this list or the steam one, so it shows its picture with neither
		// effect.
		if ( GameData.LEVEL.LV_TATSUJIN == SingletonMonoBehaviour<GameData>.Instance.GetLevel()||
			GameData.LEVEL.LV_SENNIN == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ||
			GameData.LEVEL.LV_KAMI == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ) {
			starGenerator.IsRunning = true;
		}

		GameObject steamObj   = GameObject.Find("ResultSteamEffectGenerator");
		steamGenerator = steamObj.GetComponent<EffectGenerator>();
		if ( GameData.LEVEL.LV_TATSUJIN == SingletonMonoBehaviour<GameData>.Instance.GetLevel()||
			GameData.LEVEL.LV_SENNIN == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ||
			GameData.LEVEL.LV_KAMI == SingletonMonoBehaviour<GameData>.Instance.GetLevel() ) {
			steamGenerator.IsRunning = true;
		}

		if ( SingletonMonoBehaviour<GameData>.Instance.IsFailure ) {
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE("Voice_Faild",false);
		}


		isNext = false;
	}
	
	//============================================
	// 更新
	//============================================
	void Update () {
		// Latches after the first touch, so the banner hide and scene load happen once even if
		// touches continue.
		if ( isNext ) { 
			return;
		}

		if ( TyInput.STATE.TOUCH_DOWN == SingletonMonoBehaviour<TyInput>.Instance.State ) {
			Debug.Log("Touch! Result");
			isNext = true;

			ADGUnitySDK.hideADG();
			// Keeps the screen awake through the fade; Start sets it back to SystemSetting.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Continue",0.5f);
		}
	}
}
