/*
 * Fills the safety notice's title, body and agree-button text from TextSet and resizes and shifts
 * the body by language, then hides the ad banner and keeps the screen awake. Click_Agree restores
 * the system sleep setting, plays a sound and fades to Title.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeSceneController : MonoBehaviour {

    // 位置--------------------------------------
    private const float JP_X = 0;
    private const float JP_Y = -100;
    // サイズ------------------------------------
    private const float JP_W = 350;
    private const float JP_H = 750;

    // 位置--------------------------------------
    private const float EN_X = 0;
    private const float EN_Y = -100;
    // サイズ------------------------------------
    private const float EN_W = 350;
    private const float EN_H = 850;

    /// <summary>
    /// Latches after the first Click_Agree, so further taps during the 0.5 s fade start no second
    /// sound or load.
    /// </summary>
    bool isNext;

    void Start() {
        isNext = false;
        Debug.Log("Start Notice");
        var ob = GameObject.Find("Text_Coution");
        if(null != ob) {
            Text t = ob.GetComponent<Text>();
            if(null != t) {
                t.text = TextSet.GetInstance().GetText("_Safety");
            }
        }

        ob = GameObject.Find("Text_Body");
        if(null != ob) {
            RectTransform r = ob.GetComponent<RectTransform>();
            if(null != r) {
                // The English body is 100 units taller (850 against 750); both layouts use the
                // same 100-unit downward shift.
                if(TextSet.GetInstance().IsJP) {
                    r.sizeDelta = new Vector2(JP_W,JP_H);
                    // The offset is added to the object's current world position rather than set
                    // outright, so it is relative to where the scene placed the body.
                    r.position = ob.transform.position + new Vector3(JP_X,JP_Y,0);
                } else {
                    r.sizeDelta = new Vector2(EN_W, EN_H);
                    r.position = ob.transform.position + new Vector3(EN_X, EN_Y, 0);
                }
            }
            // The same object carries both the RectTransform that is resized above and the Text
            // that receives the agreement body.
            Text t = ob.GetComponent<Text>();
            if(null != t) {
                t.text = TextSet.GetInstance().GetText("_attention");
            }
        }

        ob = GameObject.Find("Button_Agree/Text");
        if(null != ob) {
            Text t = ob.GetComponent<Text>();
            t.text = TextSet.GetInstance().GetText("_agree");
        }
        ADGUnitySDK.hideADG();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update() {
    }
    public void Click_Agree() {
        if(isNext) {
            return;
        }
        isNext = true;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        SoundManager.Instance.PlaySE("Continue");
        FadeManager.Instance.LoadLevel("Title", 0.5f);
        Debug.Log("Click Agree");
    }
}
