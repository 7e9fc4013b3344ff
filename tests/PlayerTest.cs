using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with the Player's own scenes registered and keeps what the game prints.
public abstract class PlayerTest {
    protected readonly StringWriter Output = new StringWriter();

    protected PlayerTest() {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Console.SetOut(Output);
        Scenes.Register();
        Engine.Reset();
    }

    // A fresh start on Logo, whose kept objects every scene needs, then the scene.
    protected static void Load(string scene) {
        Engine.Reset();
        Engine.LoadScene("Logo");
        if (scene != "Logo") Engine.LoadScene(scene);
    }

    protected static void Play(params string[] commands) {
        foreach (var command in commands) Player.Run(command);
    }

    protected static void Frames(int count) {
        for (; count > 0; count--) Engine.Frame();
    }

    protected static T Find<T>(string name) {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static GameObject[] Named(string name) {
        return Engine.ActiveObjects.Where(o => o.name == name).ToArray();
    }

    protected int Printed(string line) {
        return Output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
    }
}
