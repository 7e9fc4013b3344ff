/*
 * Plays background music and sound effects from clips assigned in the inspector and looked up by
 * clip name. Awake builds the name dictionaries and the BGM source once, for the persistent
 * instance. The Play, Stop and IsPlaying methods then share one BGM AudioSource and a pool of SE
 * sources that grows on demand up to MaxSE.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/**
 * @brief      サウンドを制御するクラス
 * @details    全体の音量調整機能は未実装
 * @date       2016.04.26
 */ 
public class SoundManager : SingletonMonoBehaviour<SoundManager> {
	/** @property BGM音源のリスト引き渡し用 */
	public  List<AudioClip> BGMList;

	/** @property SE音源のリスト引き渡し用 */
	public List<AudioClip> SEList;

	/** SE用AudioSourceの最大数 */
	public int MaxSE = 20;

	/** BGM用AudioSource */
	AudioSource bgmSource;

	/** SE用AudioSourceのリスト */
	List<AudioSource> seSources;

	/** AudioClipの辞書 */
	Dictionary<string, AudioClip> bgmDict, seDict;

	/**
	 * @brief 初期化処理
	 */
	protected  void Awake () {
		// シングルトン
		base.Awake ();
		if (this != Instance) return;
		// シーン遷移を飛ばす
		DontDestroyOnLoad (gameObject);
		// All returns true when no listener exists at all, so a listener is added whenever none is
		// enabled.
		if(FindObjectsOfType (typeof(AudioListener)).All (o => !((AudioListener)o).enabled)) {
			gameObject.AddComponent <AudioListener> ();
		}

		// AudioSourceコンポーネントを追加して保持しておく
		this.bgmSource = this.gameObject.AddComponent<AudioSource> ();
		this.seSources = new List<AudioSource> ();

		{	// BGMとSEの辞書作り
			bgmDict = new Dictionary<string, AudioClip> ();
			seDict = new Dictionary<string, AudioClip> ();
			var addClipDict = new Action<Dictionary <string, AudioClip>, AudioClip>( (dict, c) => {
				// When clips share a name, the first one listed is kept and later duplicates are
				// skipped.
				if (dict.ContainsKey (c.name)) return;	// 登録済みなら何もしない
				dict.Add (c.name, c);
			});
			this.BGMList.ForEach (bgm => addClipDict (bgmDict, bgm));
			this.SEList.ForEach (se => addClipDict (seDict, se));
		}
	}

	/**
	 * @brief SEを鳴らす関数
	 * @param seName 鳴らしたいseの名前(SEListに登録されているファイル名のみ)
	 */
	public void PlaySE(string seName, bool isLoop=false)
	{
		if (!this.seDict.ContainsKey (seName)) {
			throw new System.ArgumentException (seName + " not found", "seName");
		}
		// AudioSourceのリストから空いているのを探して鳴らす
		var aud = this.seSources.FirstOrDefault (s => !s.isPlaying);
		if (null == aud) { // 空きがなかったら数を増やすが、既定以上なら増やさない
			// With MaxSE at 20 and all 20 sources busy, the request is logged and the sound is not
			// played.
			if (this.seSources.Count >= this.MaxSE) {
				Debug.Log ("WARNING : SE AudioSource is full");
				return;
			}
			aud = this.gameObject.AddComponent <AudioSource> ();
			this.seSources.Add (aud);
		}
		aud.loop = isLoop;
		aud.clip = this.seDict [seName];
		aud.Play ();

	}
	/// <summary>
	/// SEが再生中か確認する関数
	/// </summary>
	/// <param name="seName_">確認したいSEの名前</param> 
	public  bool IsPlayingSE(string seName_){

		if (!this.seDict.ContainsKey (seName_)) {
			throw new System.ArgumentException (seName_ + " not found", "seName");
		}

		Func<AudioSource, AudioClip, bool> isPlayingClip = delegate(AudioSource audioSource_, AudioClip audioClip_) {
			// Matching is by clip name, so any playing source holding a clip of that name counts.
			if ( audioSource_.clip.name != audioClip_.name) return false; // 名前が違うなら無視
			if ( audioSource_.isPlaying == false) return false; // 鳴っていないなら無視
			return true; // 再生中
		};

		var ac = this.seDict[seName_];

		var ausorce = this.seSources.FirstOrDefault(audioSource => isPlayingClip(audioSource, ac));

		if(ausorce == null){
			return false;
		}else{
			return true;
		}

	}
	/// <summary>
	/// SEを止める前提の関数
	/// </summary>
	/// <param name="seName_">Se name.</param> 
	public  void StopSE(string seName_){

		if (!this.seDict.ContainsKey (seName_)) {
			throw new System.ArgumentException (seName_ + " not found", "seName");
		}
		Action<AudioSource, AudioClip> stopper = delegate(AudioSource audioSource_, AudioClip audioClip_) {
			if ( audioSource_.clip.name != audioClip_.name) return; // 名前が違うなら無視
			audioSource_.Stop ();
		};


		var ac = this.seDict[seName_];

		// Every pooled source whose clip has this name is stopped, whether it is playing or not.
		this.seSources.ForEach (audioSource => stopper (audioSource, ac));
	}

	/**
	 * @brief SEをすべて止める関数
	 */
	public void StopSE()
	{
		this.seSources.ForEach(s => s.Stop());
	}

	/**< 
	 * @brief BGMを鳴らす関数
	*  @param bgmName 鳴らしたいbgmの名前(BGMListに登録されているファイル名のみ)
	*  @detail 同じBGMが鳴っていたら、何も行わない
	*/
	public void PlayBGM(string bgmName)
	{
		if (!this.bgmDict.ContainsKey (bgmName)) {
			throw new System.ArgumentException ("WARNING : " + bgmName + " not found", "bgmName");
		}
		// Requesting the clip that is already assigned leaves it as is, so a playing track does
		// not restart.
		if(this.bgmSource.clip == this.bgmDict[bgmName]) {
			return;
		}
		this.bgmSource.Stop ();
		this.bgmSource.clip = this.bgmDict[bgmName];
		this.bgmSource.Play ();
	}

	/**
	 *  @brief BGM再生確認用の関数。
	 *  @return BGM再生中ならTrue
	 */
	public bool IsPlayBGM()
	{
		return bgmSource.isPlaying;
	}

	/**< 
	 * @brief BGMを止める関数
	 */
	public void StopBGM()
	{
		this.bgmSource.Stop ();
		// Clearing the clip lets the next PlayBGM with the same name start it again instead of
		// returning early.
		this.bgmSource.clip = null;
	}

}
