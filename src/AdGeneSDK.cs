using UnityEngine;

public class AdGeneSDK : SingletonMonoBehaviour<AdGeneSDK>
{
    // Use this for initialization
    void Start()
    {
        // Banner settings come first, then interstitial settings. Every field is assigned before
        // the init calls at the end.
        ADGUnitySDK.IOSLocationID = "YOUR_IOS_LOCATION_ID";
        ADGUnitySDK.AndroidLocationID = "YOUR_ANDROID_LOCATION_ID";
        ADGUnitySDK.AdType = "SP";
        ADGUnitySDK.IsIOSEasyPosition = true;
        ADGUnitySDK.X = 0.0f;
        ADGUnitySDK.Y = 0.0f;
        ADGUnitySDK.Horizontal = "CENTER";
        ADGUnitySDK.Vertical = "TOP";
        ADGUnitySDK.Width = 0;
        ADGUnitySDK.Height = 0;
        ADGUnitySDK.IOSInterLocationID = "YOUR_IOS_INTER_LOCATION_ID";
        ADGUnitySDK.AndroidInterLocationID = "YOUR_ANDROID_INTER_LOCATION_ID";
        ADGUnitySDK.BackgroundType = 2;
        ADGUnitySDK.CloseButtonType = 2;
        // The banner is initialised before the interstitial, and both only after all the settings
        // above are set.
        ADGUnitySDK.initADG();
        ADGUnitySDK.initInterADG();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 広告の受信に成功したことを通知する
    /// </summary>
    /// <param name="str">Str.</param>
    void ADGReceiveAd(string str)
    {
        // These receive SDK notifications. Each one only logs the message it is given, so a failed
        // ad load changes nothing else in the game.
        Debug.Log(str);
    }

    /// <summary>
    /// 広告の受信に失敗したことを通知する
    /// </summary>
    /// <param name="str">Str.</param>
    void ADGFailedToReceiveAd(string str)
    {
        Debug.Log(str);
    }

    /// <summary>
    /// 広告のリンク先のページを開いたことを通知する
    /// </summary>
    /// <param name="str">Str.</param>
    void ADGBrowserShow(string str)
    {
        Debug.Log(str);
    }

    /// <summary>
    /// 広告のリンク先のページを閉じたことを通知する
    /// </summary>
    /// <param name="str">Str.</param>
    void ADGBrowserClose(string str)
    {
        Debug.Log(str);
    }

    /// <summary>
    /// 広告の動画を再生し始めたことを通知する
    /// </summary>
    /// <param name="str">Str.</param>
    void ADGVideoShow(string str)
    {
        Debug.Log(str);
    }

    /// <summary>
    /// 広告の動画再生が終わったことを通知する
    /// </summary>
    /// <param name="str">Str.</param>
    void ADGVideoDisappear(string str)
    {
        Debug.Log(str);
    }

}
