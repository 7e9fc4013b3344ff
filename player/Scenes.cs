// The six scenes' objects, built as the game's scene files would have them: under the names that
// the scripts look up, with their fields set as a scene sets them. Blank placeholders stand for
// pictures and sounds.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// A scene whose name is not registered here cannot be loaded, because LoadScene looks the
    /// builder up by name.
    /// </summary>
    public static void Register() {
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("Notice", Notice);
        Engine.AddScene("Title", Title);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Result", Result);
        Engine.AddScene("Continue", Continue);
    }

    // Readers of input come first, as the script execution order puts them.
    static void Logo() {
        Make("TyInput").AddComponent<TyInput>();
        Make("LogoSceneController").AddComponent<LogoSceneController>();
        Make("FadeManager").AddComponent<FadeManager>();
        Make("GameData").AddComponent<GameData>();
        // Awake is queued while a scene is built, so SoundManager's lists are in place when its
        // Awake runs after the builder returns.
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.BGMList = new List<AudioClip>();
        sound.SEList = new List<AudioClip>();
        foreach (var name in new[] { "Continue", "Cancel", "PY_SE_01", "PY_SE_05", "PY_SE_07", "Voice_00", "Voice_01", "Voice_Faild" }) {
            // Each clip is 44100 samples at 44100 Hz, so it lasts one second, and a sound that
            // does not loop counts as playing for 60 frames.
            sound.SEList.Add(AudioClip.Create(name, 44100, 1, 44100, false));
        }
        Make("AdGeneSDK").AddComponent<AdGeneSDK>();
    }

    static void Notice() {
        Make("NoticeSceneController").AddComponent<NoticeSceneController>();
        Make("Text_Coution", null, 0, 450).AddComponent<Text>();
        // The constructor with RectTransform makes this the one Notice object whose size Show
        // prints; with no parent, position and localPosition agree.
        new GameObject("Text_Body", typeof(RectTransform), typeof(Text)).transform.position = new Vector3(0, 50, 0);
        // A child of Button_Agree, found by the path Button_Agree/Text and placed at the button's
        // position, (0, -450).
        Make("Text", Make("Button_Agree", null, 0, -450)).AddComponent<Text>();
    }

    static void Title() {
        Make("TitleSceneController").AddComponent<TitleSceneController>();
    }

    static void Game() {
        Make("Accelerometer").AddComponent<Accelerometer>();
        Make("GameSceneController").AddComponent<GameSceneController>();
        var steam = Make("Obj_EffectGenerator", Make("Obj_SteamOfs"), 0, 1.5f).AddComponent<EffectGenerator>();
        Generate(steam, Effect<ResultSteamEffect>("Steam"), 0.25f, 100, new Vector2(1, 0.5f), 1.5f);
        for (int i = 1; i <= 3; i++) {
            // The offsets sit at x = (i - 2) * 0.3, that is -0.3, 0 and 0.3, with y = 1; each
            // sprite sits 0.5 above its offset, at world y 1.5.
            var oyu = Make("Spr_Oyu0" + i, Make("Obj_OyuOfs0" + i, null, (i - 2) * 0.3f, 1), 0, 0.5f);
            oyu.AddComponent<SpriteRenderer>();
            var controller = oyu.AddComponent<OyuController>();
            // The format "00" pads to two digits, so n = 1 sets spr01 and n = 16 sets spr16.
            for (int n = 1; n <= 16; n++) Set(controller, "spr" + n.ToString("00"), Blank("oyu_" + n.ToString("00")));
        }
        var yumen = Make("Quad_Yumen", Make("Obj_YumenOfs"), 0, -1);
        yumen.AddComponent<Renderer>();
        yumen.AddComponent<YumenController>();
        yumen.AddComponent<AddLayerFunction>();
        Make("Spr_Waku").AddComponent<SpriteRenderer>().sprite = Blank("waku");
        var becom = Make("Spr_Becom").AddComponent<SpriteRenderer>();
        becom.sprite = Blank("becom");
        becom.color = new Color(1, 1, 1, 0);
        var noodles = Make("Obj_NudleGenerator", null, 0, -1).AddComponent<NoodleGenerator>();
        var noodle = Effect<NoodleEffect>("Noodle");
        // Set on the prefab, so each copy that Instantiate makes carries type0 to type2.
        for (int n = 0; n < 3; n++) Set(noodle.GetComponent<NoodleEffect>(), "type" + n, Blank("noodle_0" + n));
        Set(noodles, "effectObject", noodle);
        noodles.EjectionAngleAberration = 20;
        noodles.EjectionPower = 5;
        noodles.EjectionPowerAberration = 1;
    }

    static void Result() {
        // Created before the controller, so in each frame its Update runs first, as in Logo.
        Make("TyInput").AddComponent<TyInput>();
        Make("ResultSceneController").AddComponent<ResultSceneController>();
        Make("Image_BG").AddComponent<Image>();
        Make("Text_Time", null, 0, -3).AddComponent<Text>();
        var stars = Make("ResultStarEffectGenerator", null, 0, 1).AddComponent<EffectGenerator>();
        Generate(stars, Effect<ResultStarEffect>("Star"), 0.2f, 50, new Vector2(4, 3), 0);
        var steam = Make("ResultSteamEffectGenerator", null, 0, -1).AddComponent<EffectGenerator>();
        Generate(steam, Effect<ResultSteamEffect>("Steam"), 0.3f, 100, new Vector2(2, 0.5f), 0.5f);
    }

    static void Continue() {
        Make("ContinueSceneController").AddComponent<ContinueSceneController>();
    }

    /// <summary>
    /// localPosition is set after SetParent, so x and y are relative to the parent, or are world
    /// coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0) {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Sprite Blank(string name) {
        return new Sprite { name = name };
    }

    // A prefab: an effect with a blank picture, outside the scene.
    static GameObject Effect<T>(string name) where T : EffectBase {
        // Engine.Prefab keeps it out of the scene, so the effect added below gets no Awake, Start
        // or Update; only copies made by Instantiate do.
        var prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = Blank(name.ToLower());
        prefab.AddComponent<T>();
        return prefab;
    }

    // The generator spawns within the rectangle around its child TargetRect.
    static void Generate(EffectGenerator generator, GameObject effect, float interval, float probability, Vector2 size, float power) {
        Make("TargetRect", generator.gameObject);
        Set(generator, "effectObject", effect);
        generator.GeneratDistance = interval;
        generator.Probability = probability;
        generator.targetSize = size;
        generator.ejectionPower = power;
    }

    // Sets a serialized field, private ones too, as a scene file does.
    static void Set(object component, string field, object value) {
        // GetField finds private fields only on the component's own type, not on its base classes;
        // a name that is not found gives null, and SetValue on it throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }
}
