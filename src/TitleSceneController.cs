/*
 * Shows the top-centred ad banner and keeps the screen awake on the title scene. Click_Start fades
 * to Game once, guarded by isNext, after hiding the ad and restoring the sleep setting.
 */
using UnityEngine;

public class TitleSceneController : MonoBehaviour {

    bool isNext;
    void Start() {
        isNext = false;
        Debug.Log("Start Title");
        ADGUnitySDK.changeLocationADG("CENTER","TOP");
        ADGUnitySDK.showADG();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update() {
    }

    public void Click_Start() {
        if(isNext) {
            return;
        }
        isNext = true;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        SoundManager.Instance.PlaySE("Continue");
        ADGUnitySDK.hideADG();
        FadeManager.Instance.LoadLevel("Game", 0.5f);
        Debug.Log("Click Start");
    }
    /// <summary>
    /// Has no isNext guard and does not leave the scene, so each call plays the sound and opens the
    /// page again.
    /// </summary>
    public void Click_Web() {
        Debug.Log("Click Web");
        SoundManager.Instance.PlaySE("Continue");
        Application.OpenURL("http://www.samplegames.example/");
    }
}
