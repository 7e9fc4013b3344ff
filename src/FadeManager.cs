/*
 * Fades the screen to black, loads a scene, then fades back, using one persistent instance.
 * LoadLevel starts the TransScene coroutine, which sets fadeAlpha and isFading, and OnGUI reads
 * them on each GUI pass to draw a full-screen overlay.
 */
using UnityEngine;
using System.Collections;


/**
 * @brief      フェード管理クラス
 */
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	/** 黒テクスチャ */
	private Texture2D blackTexture;


	/** 透明度 */
	private float fadeAlpha;

	/** フェード中判定 */
	private bool isFading;


	/**
     * @brief      初期呼出し
     */
	new protected void Awake()
	{
		base.Awake();
		if(this != Instance) return;
		
		DontDestroyOnLoad(gameObject);
		
		// A 1x1 white texture that GUI.color tints black in OnGUI, so fadeAlpha alone controls how
		// dark the overlay is.
		blackTexture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		blackTexture.SetPixel(0, 0, Color.white);
		blackTexture.Apply();
	}
	
	
	/**
     * @brief      レンダリング
     */
	public void OnGUI()
	{
		if (isFading == false)
			return;
		
		GUI.color = new Color(0, 0, 0, fadeAlpha);

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);

	}
	
	
	/**
     * @brief      シーンを遷移する
     * @param[in]  scene     次のシーン
     * @param[in]  interval  フェードの間隔
     */
	public void LoadLevel(string scene, float interval = 0.5f)
	{
		StartCoroutine(TransScene(scene, interval));
	}
	
	
	/**
     * @brief      シーンを遷移する
     * @param[in]  scene     次のシーン
     * @param[in]  interval  フェードの間隔
     */
	private IEnumerator TransScene(string scene, float interval)
	{
		isFading = true;
		
		float time = 0;
		
		while (time <= interval) {
			// Alpha rises linearly with elapsed time: with interval 0.5, alpha is 0.5 after 0.25
			// seconds.
			fadeAlpha = Mathf.Lerp(0, 1, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		
		// The scene loads while the screen is fully covered, and the coroutine keeps running
		// because this object survives the load.
		Application.LoadLevel(scene);
		
		time = 0;
		
		while (time <= interval) {
			fadeAlpha = Mathf.Lerp(1, 0, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		
		isFading = false;
	}
}
