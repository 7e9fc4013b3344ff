// The Player: does the Unity player's part for the game's scripts. It builds each scene
// (Scenes.cs), loads Logo first, runs the frames, and turns the commands typed on standard input
// into touches and tilts.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
    /// <summary>
    /// Down and Up last one frame each: after reporting them, Frame turns Down into Held and Up
    /// into None.
    /// </summary>
    enum Finger { None, Down, Held, Up }

    /// <summary>
    /// Kept between commands, so hold then wait 1 keeps the finger down for all 60 frames.
    /// </summary>
    static Finger finger;

    public static void Main() {
        Scenes.Register();
        Engine.LoadScene("Logo");
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    // One command: tap, hold, release, tilt X Y Z, click NAME, wait S or show; '#' starts a comment.
    public static void Run(string line) {
        // Text after '#' is dropped, and a null separator splits on any whitespace, so "  tilt 0
        // -1 0 # flat" gives four words.
        var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try {
            switch (words[0]) {
            // Two frames, Began then Ended, so a tap takes 2/60 of a second of game time.
            case "tap":
                finger = Finger.Down;
                Frame();
                finger = Finger.Up;
                Frame();
                break;
            case "hold":
                finger = Finger.Down;
                break;
            case "release":
                // With no frame between them, hold then release turns Down straight into Up, so
                // the scripts see only an Ended touch.
                if (finger != Finger.None) finger = Finger.Up;
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "click":
                Click(words[1]);
                break;
            case "wait":
                // Seconds become frames at 60 per second, rounded: wait 0.5 gives 30 frames, wait
                // 0.01 gives 1, and zero or a negative number gives none.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
            }
        } catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
            Console.WriteLine("cannot read: " + line);
        }
    }

    // A finger goes down for one frame, then stays, then lifts for one frame.
    static void Frame() {
        var phase = finger == Finger.Down ? TouchPhase.Began : finger == Finger.Held ? TouchPhase.Stationary : TouchPhase.Ended;
        var touch = new Touch { position = new Vector2(Screen.width / 2, Screen.height / 2), deltaTime = Time.deltaTime, phase = phase };
        Input.touches = finger == Finger.None ? new Touch[0] : new[] { touch };
        finger = finger == Finger.Down ? Finger.Held : finger == Finger.Up ? Finger.None : finger;
        Engine.Frame();
    }

    // A UI button: calls Click_NAME on the scene's object that has it.
    static void Click(string name) {
        // Objects are searched in creation order, and the first component with a public Click_NAME
        // wins; other components with it are not called.
        foreach (var go in Engine.ActiveObjects) {
            foreach (var behaviour in go.GetComponents<MonoBehaviour>()) {
                var method = behaviour.GetType().GetMethod("Click_" + name);
                if (method == null) continue;
                method.Invoke(behaviour, null);
                return;
            }
        }
        Console.WriteLine("no button " + name + " here");
    }

    static void Show() {
        Console.WriteLine("scene " + Engine.SceneName);
        foreach (var go in Engine.ActiveObjects) {
            var t = go.transform;
            var line = "  " + go.name + " at (" + Number(t.position.x) + ", " + Number(t.position.y) + ") rotation " + Number(t.eulerAngles.z)
                + " scale (" + Number(t.localScale.x) + ", " + Number(t.localScale.y) + ")";
            if (t is RectTransform rect) line += " size (" + Number(rect.sizeDelta.x) + ", " + Number(rect.sizeDelta.y) + ")";
            var text = go.GetComponent<Text>();
            if (text != null) line += " text \"" + text.text + "\"";
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) line += " picture " + image.sprite.name;
            var sprite = go.GetComponent<SpriteRenderer>();
            // SpriteRenderer is tested first because it is also a Renderer; other Renderers, such
            // as the quad, report their material's alpha instead.
            if (sprite != null) line += " picture " + (sprite.sprite != null ? sprite.sprite.name : "none") + " alpha " + Number(sprite.color.a);
            else if (go.GetComponent<Renderer>() != null) line += " alpha " + Number(go.GetComponent<Renderer>().material.color.a);
            Console.WriteLine(line);
        }
    }

    static float Number(string word) {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Up to two decimals, with no trailing zeros: 1.5 prints as 1.5, 2 as 2 and 0.333 as 0.33.
    /// </summary>
    static string Number(float value) {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
