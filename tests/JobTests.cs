/*
 * Plays the game's scenes end to end through the PlayerTest helpers. Load resets the engine and
 * opens a scene on top of Logo, and Play feeds Player commands such as wait, tap, click and tilt.
 * The assertions then read the scene name, the UI components found and the count of printed lines.
 * The flow runs Logo, Notice, Title, Game, Result and Continue, then back to Game or Title. Other
 * tests drive TyInput, SoundManager, TextSet and the Continue scene's private notice list
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, played through the Player's commands and scenes.
public class JobTests : PlayerTest {
    [Fact]
    public void LogoWaitsForATapThenFadesToNotice() {
        Load("Logo");
        // A second with no input keeps Logo; only a tap followed by a second more brings Notice.
        Play("wait 1");
        Assert.Equal("Logo", Engine.SceneName);
        Play("tap", "wait 1");
        Assert.Equal("Notice", Engine.SceneName);
    }

    [Fact]
    public void AdGeneSDKSetsUpTheAdsAtTheStartAndLogsTheSDKsNotice() {
        Load("Logo");
        // One frame is enough for start-up code to set the ad SDK's location and banner position
        // and print its notice once.
        Frames(1);
        Assert.Equal("YOUR_ANDROID_LOCATION_ID", ADGUnitySDK.AndroidLocationID);
        Assert.Equal("CENTER TOP", ADGUnitySDK.Where);
        Assert.Equal(1, Printed("ADGFailedToReceiveAd: no ad network"));
    }

    [Fact]
    public void NoticeShowsTheSafetyTextsAndAgreeLoadsTitleOnce() {
        Load("Notice");
        Play("wait 0.1");
        Assert.Equal("Safety Guidline", Find<Text>("Text_Coution").text);
        Assert.StartsWith("To avoid the risk", Find<Text>("Text_Body").text);
        Assert.Equal(new Vector2(350, 850), Find<RectTransform>("Text_Body").sizeDelta);
        Assert.Equal("agree", Find<Text>("Button_Agree/Text").text);
        // Agree is clicked again during the fade, and the single Title load and single Continue
        // sound asserted below show that the second click has no effect.
        Play("click Agree", "wait 0.2", "click Agree", "wait 1");
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal(1, Printed("== scene Title"));
        Assert.Equal(1, Printed("sound: Continue"));
    }

    [Fact]
    public void TitleShowsTheBannerOpensTheSiteAndStartsTheGame() {
        Load("Title");
        Play("wait 0.1");
        // Entering Title shows the banner; clicking Start hides it before the one-second fade into
        // Game.
        Assert.True(ADGUnitySDK.Shown);
        Assert.Equal("CENTER TOP", ADGUnitySDK.Where);
        Play("click Web");
        Assert.Equal(1, Printed("open: http://www.samplegames.example/"));
        Play("click Start");
        Assert.False(ADGUnitySDK.Shown);
        Play("wait 1");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void ADrainedBowlGivesTheRankPictureAndTimeThenATapMovesToContinue() {
        Load("Game");
        // Each tilt keeps x near Best's ratio to y and raises the pour step by step. A held finger
        // lifts the limit for the steep 1.2 tilt, and the release with a tilt the other way ends
        // the round without failure.
        Play("wait 0.5", "tilt -0.16 0.6 0", "wait 10", "tilt -0.19 0.7 0", "wait 10", "tilt -0.22 0.8 0", "wait 8",
            "tilt -0.24 0.9 0", "wait 6", "hold", "tilt -0.32 1.2 0", "wait 3", "release", "tilt 0 -1 0", "wait 4");
        var data = GameData.Instance;
        Assert.False(data.IsFailure);
        // LV_SENNIN puts the scripted finish time within the 35.2 to 36 band tested in
        // GameDataTests.
        Assert.Equal(GameData.LEVEL.LV_SENNIN, data.GetLevel());
        Assert.Equal(1, Printed("sound: PY_SE_07"));
        Assert.Equal("Result", Engine.SceneName);
        Assert.Equal("result_05", Find<Image>("Image_BG").sprite.name);
        // The time uses the ".##" format, so 35.5 would read "35.5 Seconds".
        Assert.Equal(data.Time.ToString(".##") + " Seconds", Find<Text>("Text_Time").text);
        Assert.True(Find<EffectGenerator>("ResultStarEffectGenerator").IsRunning);
        Play("tap", "wait 1");
        Assert.Equal("Continue", Engine.SceneName);
    }

    [Fact]
    public void ContinueYesReplaysAndNoGoesBackToTitle() {
        Load("Continue");
        Play("click Yes", "wait 1");
        Assert.Equal("Game", Engine.SceneName);
        Load("Continue");
        Play("click No", "wait 1");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void TiltingPastTheLimitFailsTheRound() {
        Load("Game");
        // With no finger held, a tilt of 0.75 goes past the full bowl's 0.65 limit, so the round
        // fails.
        Play("tilt -0.2 0.75 0");
        bool noodles = false;
        // Frames are stepped one at a time, up to 240, stopping once the scene leaves Game. The
        // test records whether a noodle clone was ever active, since clones may be gone by the
        // end.
        for (int frame = 0; frame < 240 && Engine.SceneName == "Game"; frame++) {
            Engine.Frame();
            noodles |= Named("Noodle(Clone)").Any();
        }
        Assert.True(GameData.Instance.IsFailure);
        Assert.Equal(1, Printed("sound: PY_SE_05"));
        Assert.True(noodles);
        Play("wait 0.1");
        Assert.Equal("Result", Engine.SceneName);
        Assert.Equal("result_04", Find<Image>("Image_BG").sprite.name);
        Assert.Null(GameObject.Find("Text_Time"));
        Assert.Equal(1, Printed("sound: Voice_Faild"));
    }

    [Fact]
    public void TyInputTellsTheGesturesApart() {
        Load("Logo");
        // Each call sets the fingers for one frame and reads the resulting state. A press gives
        // TOUCH_DOWN, a held finger TOUCH and a 50-unit move SWIPE. A release at y 300 gives FLICK
        // with FlickVec 300 - 100 = 200 from the press, while a release 5 units away gives
        // TOUCH_UP.
        Assert.Equal(TyInput.STATE.TOUCH_DOWN, Touch((TouchPhase.Began, 100)));
        Assert.Equal(TyInput.STATE.TOUCH, Touch((TouchPhase.Stationary, 100)));
        Assert.Equal(TyInput.STATE.SWIPE, Touch((TouchPhase.Moved, 150)));
        Assert.Equal(TyInput.STATE.FLICK, Touch((TouchPhase.Ended, 300)));
        Assert.Equal(new Vector3(0, 200, 0), TyInput.Instance.FlickVec);
        Touch((TouchPhase.Began, 100));
        Touch((TouchPhase.Stationary, 100));
        Assert.Equal(TyInput.STATE.TOUCH_UP, Touch((TouchPhase.Ended, 105)));
        Assert.Equal(TyInput.STATE.PINCH, Touch((TouchPhase.Began, 100), (TouchPhase.Moved, 300)));
        Assert.Equal(TyInput.STATE.NONE, Touch());
    }

    static TyInput.STATE Touch(params (TouchPhase phase, float y)[] fingers) {
        Input.touches = fingers.Select(f => new Touch { phase = f.phase, position = new Vector2(100, f.y) }).ToArray();
        Engine.Frame();
        return TyInput.Instance.State;
    }

    [Fact]
    public void SoundManagerPlaysAndStopsSoundsByName() {
        Engine.AddScene("Sound", () => {
            var built = new GameObject("SoundManager").AddComponent<SoundManager>();
            built.BGMList = new List<AudioClip> { AudioClip.Create("BGM_Title", 44100, 1, 44100, false) };
            built.SEList = new List<AudioClip> { AudioClip.Create("Continue", 44100, 1, 44100, false), AudioClip.Create("Cancel", 44100, 1, 44100, false) };
            built.MaxSE = 3;
        });
        Engine.LoadScene("Sound");
        var sound = SoundManager.Instance;
        sound.PlaySE("Continue");
        Assert.True(sound.IsPlayingSE("Continue"));
        Assert.False(sound.IsPlayingSE("Cancel"));
        sound.StopSE("Continue");
        Assert.False(sound.IsPlayingSE("Continue"));
        // A looping sound goes on after its length, another ends.
        sound.PlaySE("Continue", true);
        sound.PlaySE("Cancel");
        // After 90 frames the looping Continue still plays, while the one-second Cancel clip
        // (44100 samples at 44100 Hz) has ended.
        Frames(90);
        Assert.True(sound.IsPlayingSE("Continue"));
        Assert.False(sound.IsPlayingSE("Cancel"));
        sound.StopSE();
        Assert.False(sound.IsPlayingSE("Continue"));
        // No more than MaxSE sounds at once: the fourth is dropped.
        for (int i = 0; i < 4; i++) sound.PlaySE("Cancel");
        Assert.Equal(4, sound.gameObject.GetComponents<AudioSource>().Length);
        Assert.Equal(1, Printed("WARNING : SE AudioSource is full"));
        sound.PlayBGM("BGM_Title");
        Assert.True(sound.IsPlayBGM());
        sound.StopBGM();
        Assert.False(sound.IsPlayBGM());
        Assert.Throws<ArgumentException>(() => sound.PlaySE("Nothing"));
        Assert.Throws<ArgumentException>(() => sound.IsPlayingSE("Nothing"));
        Assert.Throws<ArgumentException>(() => sound.StopSE("Nothing"));
        Assert.Throws<ArgumentException>(() => sound.PlayBGM("Nothing"));
    }

    [Fact]
    public void TextSetGivesTextsAndLinesByLovePointAndScore() {
        // A one-argument lookup gives "" for an unknown key. Given a name and two numbers, GetText
        // picks a line and GetTextAudio its matching audio suffix, so 2 and 5 give "You idiot!"
        // and "_02_10".
        var texts = TextSet.GetInstance();
        Assert.Equal("agree", texts.GetText("_agree"));
        Assert.Equal("", texts.GetText("_nothing"));
        Assert.Equal("I think I love you.", texts.GetText("Tac", 0, 97));
        Assert.Equal("_00_00", texts.GetTextAudio(0, 97));
        Assert.Equal("You idiot!", texts.GetText("Tac", 2, 5));
        Assert.Equal("_02_10", texts.GetTextAudio(2, 5));
        Assert.Equal("I love Tac", texts.GetText("Tac", 2, 100));
    }

    [Fact]
    public void ContinueKeepsTheLastTenAdNoticesAndMarksAReadyAdAfterThirtyFrames() {
        Load("Continue");
        Frames(1);
        var scene = GameObject.Find("ContinueSceneController");
        var notices = (List<string>)typeof(ContinueSceneController).GetField("stringList", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(scene.GetComponent<ContinueSceneController>());
        scene.SendMessage("imobileSdkAdsSpotDidReady", "spot");
        // The ready notice is sent after one frame. _ShowAd is absent 29 frames later and present
        // two frames after that, so it lands 30 or 31 frames after the notice.
        Frames(29);
        Assert.DoesNotContain("_ShowAd", notices);
        Frames(2);
        Assert.Equal(new[] { "string", "adsSpotReady", "_ShowAd" }, notices);
        // Twelve show notices make fifteen entries, and the list keeps the last ten. The first
        // three entries and s1 and s2 drop out, so s3 comes first and s12 last.
        for (int i = 1; i <= 12; i++) scene.SendMessage("imobileSdkAdsSpotDidShow", "s" + i);
        Assert.Equal(10, notices.Count);
        Assert.Equal("SdkAdsSpotDidShow:s3", notices[0]);
        Assert.Equal("SdkAdsSpotDidShow:s12", notices[9]);
    }
}
