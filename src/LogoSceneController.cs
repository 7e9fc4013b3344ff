/*
 * Keeps the screen awake on the logo scene, hides the ad every frame, and on the first TOUCH_DOWN
 * from TyInput fades to Notice once, with isNext blocking repeat loads.
 */
using UnityEngine;

public class LogoSceneController : MonoBehaviour {

    bool isNext;

    void Start() {
        isNext = false;
        Debug.Log("Start Logo");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update() {
        ADGUnitySDK.hideADG();
        if(isNext)    return;
        if(TyInput.Instance.State == TyInput.STATE.TOUCH_DOWN) {
            Debug.Log("Touch! Logo");
            isNext = true;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            FadeManager.Instance.LoadLevel("Notice", 0.5f);
        }
    }
}
