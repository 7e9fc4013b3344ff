/*
 * Drives the continue screen: Yes fades to the Game scene and No fades to Title, each with a
 * sound. Both share one isNext latch, so only the first press of either button takes effect. Ad
 * spot callbacks append messages to a rolling list. The ready callback arms a single "_ShowAd"
 * entry, which Update adds once more than 30 frames have passed.
 */
using UnityEngine;
using System.Collections.Generic;


public class ContinueSceneController : MonoBehaviour {
	private const string IMOBILE_INTERSTITIAL_PIT = "PUBLISHER_ID";
	private const string IMOBILE_INTERSTITIAL_MID = "MEDIA_ID";
	private const string IMOBILE_INTERSTITIAL_SID = "SPOT_ID";


	private List<string> stringList;
	/// <summary>
	/// Shared by Click_Yes and Click_No; once set, later presses of either button return at once,
	/// so only one scene load starts.
	/// </summary>
	private bool isNext;
	/// <summary>
	/// Frame counter, incremented after the check in Update; the first call that can act is the
	/// 32nd, when Count is 31.
	/// </summary>
	private int Count;
	/// <summary>
	/// Set by imobileSdkAdsSpotDidReady and cleared by Update right after logging "_ShowAd", so
	/// each ready event yields at most one entry.
	/// </summary>
	private bool bReadyAndUnShow;

	//============================================
	// 初期化
	//============================================
	void Start () {
		Debug.Log("Start Continue");
		Count = 0;
		bReadyAndUnShow = false;
		isNext= false;
		stringList = new List<string>();
		stringList.Add("string");
		// Restores normal screen dimming; the buttons switch to NeverSleep just before leaving the
		// scene.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	//============================================
	// 更新
	//============================================
	void Update () {
		if ( Count > 30 && bReadyAndUnShow ) {
			AddStringList("_ShowAd");
			bReadyAndUnShow = false;
		}
		Count ++;
	}

	// YESボタン
	public void Click_Yes() {
		Debug.Log("Click Yes");

		if ( isNext ) { 
			return;
		}
		isNext = true;

		// Keeps the screen from dimming while the next scene loads.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Game",0.5f);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE("Continue",false);
	}

	// NOボタン
	public void Click_No() {
		Debug.Log("Click No");

		if ( isNext ) { 
			return;
		}
		isNext = true;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title",0.5f);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE("Cancel",false);
	}

	// あきたさん
	public void Click_Akita() {
		Debug.Log("Click Akiota");
		
		// Plays the same sound as Yes, but it has no isNext guard and loads nothing, so it can be
		// pressed any number of times.
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE("Continue",false);
	}

	#region callback

	private void imobileSdkAdsSpotDidReady(string spotId) {
	    string message = "adsSpotReady";
	    Debug.Log(message);
	    AddStringList(message);
	    bReadyAndUnShow = true;
    }

    private void imobileSdkAdsSpotDidShow(string spotId) {
	    string message = "SdkAdsSpotDidShow:" + spotId;
	    Debug.Log(message);
	    AddStringList(message);
    }

    private void imobileSdkAdsSpotDidClick(string spotId) {
       	string message = "adsSpotClick:" + spotId;
	    Debug.Log(message);
	    AddStringList(message);
    }

    private void imobileSdkAdsSpotDidClose(string spotId) {
        string message = "adsSpotClose:" + spotId;
	    Debug.Log(message);
	    AddStringList(message);
    }

    private void imobileSdkAdsSpotDidFail(string spotId) {
	    string message = "adsSpotFail:" + spotId;
	    Debug.Log(message);
	    AddStringList(message);
    }
    #endregion

    /// <summary>
    /// Keeps a rolling log: an add that makes 11 entries drops the oldest, so the list never holds
    /// more than 10, and the initial "string" entry is the first to go.
    /// </summary>
    private void AddStringList(string message) {
	    stringList.Add(message);
	    if(stringList.Count > 10) {
		    stringList.RemoveAt(0);
	    }
    }

    private void OnGUI() {
    }
}
