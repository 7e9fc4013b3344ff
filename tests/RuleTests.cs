/*
 * Pins the numbers the game rests on: GameRule's pour per step, failure limit and drip, the
 * Accelerometer's smoothing, LimitedValue clamping, spawn areas and velocities, effect fades and
 * FadeManager's delay. Every GameRule test goes through Rule, which settles the Accelerometer on a
 * steady tilt before the GameRule is made. Each Update then advances the rule by one step. Effect
 * tests build bare effects with Effect, or spawn them through generators, and watch them frame by
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : PlayerTest {
    // The best angle, 1.835 radians, for a tilt of y.
    static float Best(float y) { return -0.2705f * y; }

    // A rule on the Logo scene's sound and game data, with an Accelerometer settled on the tilt.
    static GameRule Rule(float x, float y) {
        Load("Logo");
        new GameObject("Accelerometer").AddComponent<Accelerometer>();
        Tilt(x, y);
        return new GameRule();
    }

    static void Tilt(float x, float y) {
        // Touches are cleared so no held finger raises the limit. At 10% a frame the smoothing
        // leaves 0.9^150, about 1e-7, of the old reading.
        Input.touches = new Touch[0];
        Input.acceleration = new Vector3(x, y, 0);
        Frames(150);
    }

    static float Pour(float x, float y) {
        var rule = Rule(x, y);
        rule.Update();
        Assert.Equal(100 - rule.Dababa, rule.YuAmount, 3);
        return rule.Dababa;
    }

    [Fact]
    public void GameRulePoursMostAtTheBestAngleLessOffItAndFourTimesOnAFastTilt() {
        // Full bowl, y 0.6: 0.02 + 0.1 * 0.5 a frame.
        Assert.Equal(0.07f, Pour(Best(0.6f), 0.6f), 3);
        // Upright x 0 puts the angle at π/2, about 0.264 short of 1.835, and the pour shrinks by
        // that share: 0.07 * 0.736 ≈ 0.0515.
        Assert.Equal(0.07f * (1 - (1.835f - Mathf.PI / 2)), Pour(0, 0.6f), 3);
        Assert.Equal(0.07f * 0.15f, Pour(0.6f, 0.6f), 3);
        Assert.Equal(0f, Pour(0, 0.05f));
        // Here 0.5 and 1.1 are each y less 0.1, so at y 1.2 the rate is 0.13, and four times that
        // is 0.52.
        Assert.Equal((0.02f + 0.1f * 1.1f) * 4, Pour(Best(1.2f), 1.2f), 3);
    }

    [Fact]
    public void GameRuleLimitGrowsAsTheBowlDrainsAndAHeldFingerRaisesIt() {
        var rule = Rule(Best(0.6f), 0.6f);
        rule.Update();
        // This equals the formula checked below at a full bowl: 1.1 - 0.45 * 100 / 100 = 0.65.
        Assert.Equal(0.65f, rule.Limit, 3);
        while (rule.YuAmount > 15) rule.Update();
        float left = rule.YuAmount;
        rule.Update();
        // For example, 15 left gives 1.1 - 0.0675 = 1.0325.
        Assert.Equal(1.1f - 0.45f * left / 100, rule.Limit, 3);
        // Held, the limit is 5% higher and, past 1.07, a tilt beyond it does not fail.
        Tilt(Best(1.2f), 1.2f);
        Input.touches = new[] { new Touch { phase = TouchPhase.Stationary } };
        left = rule.YuAmount;
        rule.Update();
        // With 15 left the held limit is 1.0325 * 1.05 ≈ 1.084, still under the 1.2 tilt, yet the
        // round does not fail.
        Assert.Equal((1.1f - 0.45f * left / 100) * 1.05f, rule.Limit, 3);
        Assert.False(rule.IsFailure);
        Input.touches = new Touch[0];
        rule.Update();
        Assert.True(rule.IsFailure && rule.IsGameEnd && GameData.Instance.IsFailure);
        Assert.True(SoundManager.Instance.IsPlayingSE("PY_SE_05"));
    }

    [Fact]
    public void GameRuleDripGrowsNearTheLimitAndFallsBack() {
        // Within 0.25 of the full bowl's limit, 0.65.
        var rule = Rule(Best(0.45f), 0.45f);
        // At y 0.45 the first Update drips 0.009, and 40 more reach 0.3. Back at y 0.3 the drip
        // falls 0.0025 a step and settles at exactly 0, not below.
        rule.Update();
        Assert.Equal(0.009f, rule.DischargeValue, 4);
        for (int i = 0; i < 40; i++) rule.Update();
        Assert.Equal(0.3f, rule.DischargeValue, 4);
        Tilt(Best(0.3f), 0.3f);
        rule.Update();
        Assert.Equal(0.2975f, rule.DischargeValue, 4);
        for (int i = 0; i < 200; i++) rule.Update();
        Assert.Equal(0f, rule.DischargeValue);
    }

    [Fact]
    public void AccelerometerSmoothsTheReadingAndGivesTheTiltsAngleAndLength() {
        Load("Logo");
        Input.acceleration = Vector3.zero;
        var accelerometer = new GameObject("Accelerometer").AddComponent<Accelerometer>();
        Frames(1);
        Input.acceleration = new Vector3(0.3f, 0.4f, 1);
        Frames(1);
        // A new reading moves the smoothed value 10% of the way: 0.1 * 0.4 = 0.04. After three
        // frames the share is 1 - 0.9³ = 0.271. The magnitude takes only x and y, 0.271 * 0.5.
        Assert.Equal(0.04f, accelerometer.Acceleration.y, 4);
        Frames(2);
        Assert.Equal(0.271f * 0.4f, accelerometer.Acceleration.y, 4);
        Assert.Equal(0.271f, accelerometer.Acceleration.z, 4);
        Assert.Equal(Math.Atan2(0.4, 0.3), accelerometer.GetRadian(), 4);
        Assert.Equal(0.271f * 0.5f, accelerometer.GetMagnitude(), 4);
    }

    [Fact]
    public void LimitedValuesClampToTheirRange() {
        // Update adds and then clamps: 8 + 5 gives 10, 10 - 15 gives 0 and 0 + 4 gives 4, with the
        // float version doing the same.
        var whole = new LimitedValue(0, 10, 8);
        whole.Update(5);
        Assert.Equal(10, whole.Value);
        whole.Update(-15);
        Assert.Equal(0, whole.Value);
        whole.Update(4);
        Assert.Equal(4, whole.Value);
        var real = new LimitedValueF(0, 1, 0.75f);
        real.Update(0.5f);
        Assert.Equal(1f, real.Value);
        real.Update(-2);
        Assert.Equal(0f, real.Value);
        real.Update(0.25f);
        Assert.Equal(0.25f, real.Value);
    }

    // Runs frames and checks each new effect where it was spawned; returns how many there were.
    static int Spawned(string name, int frames, Action<Vector3, Vector3> check) {
        var seen = new HashSet<GameObject>();
        for (; frames > 0; frames--) {
            Engine.Frame();
            foreach (var go in Named(name).Where(seen.Add)) check(go.transform.position, go.GetComponent<EffectBase>().Velocity);
        }
        return seen.Count;
    }

    [Fact]
    public void EffectGeneratorsSpawnAroundTheirTargetRectWithTheEjection() {
        Load("Logo");
        GameData.Instance.Time = 36.5f;
        Engine.LoadScene("Result");
        Action<Vector3, Vector3> aroundSteam = (position, velocity) => {
            Assert.InRange(position.x, -1, 1);
            Assert.InRange(position.y, -1.25f, -0.75f);
            Assert.Equal(new Vector3(0, 0.5f, 0), velocity);
        };
        Assert.NotEqual(0, Spawned("Steam(Clone)", 60, aroundSteam));
        // Without a TargetRect child the generator spawns around itself.
        Engine.LoadScene("Result");
        GameObject.Find("ResultSteamEffectGenerator/TargetRect").transform.SetParent(null);
        Assert.NotEqual(0, Spawned("Steam(Clone)", 60, aroundSteam));
    }

    [Fact]
    public void NoodleGeneratorSpawnsAroundItselfEjectedUpwards() {
        Load("Game");
        Find<NoodleGenerator>("Obj_NudleGenerator").IsRunning = true;
        Assert.NotEqual(0, Spawned("Noodle(Clone)", 120, (position, velocity) => {
            Assert.InRange(position.x, -1, 1);
            Assert.InRange(position.y, -2, 0);
            // Speed 4 to 6 within 20 degrees of straight up means the y part is at least 4 * cos
            // 20° ≈ 3.76.
            Assert.InRange(velocity.y, 4 * Mathf.Cos(20 * Mathf.Deg2Rad), 6);
            Assert.InRange(Math.Atan2(velocity.x, velocity.y), -20 * Mathf.Deg2Rad, 20 * Mathf.Deg2Rad);
        }));
    }

    static T Effect<T>(float y, float speed) where T : EffectBase {
        var go = new GameObject("Effect");
        go.AddComponent<SpriteRenderer>();
        go.transform.position = new Vector3(0, y, 0);
        var effect = go.AddComponent<T>();
        effect.Velocity = new Vector3(0, speed, 0);
        return effect;
    }

    [Fact]
    public void NoodlesEndOnceTheyRiseToEight() {
        Load("Logo");
        // One frame lifts the noodle at 7.95 past 8 and destroys it, while the still one at 7
        // never gets there.
        var high = Effect<NoodleEffect>(7.95f, 6);
        var low = Effect<NoodleEffect>(7, 0);
        Frames(1);
        Assert.True(high == null);
        Frames(10);
        Assert.False(low == null);
    }

    [Fact]
    public void StarAndSteamEffectsFadeInAndOutThenEnd() {
        Load("Logo");
        var star = Effect<ResultStarEffect>(0, 0).GetComponent<SpriteRenderer>();
        var steam = Effect<ResultSteamEffect>(0, 0).GetComponent<SpriteRenderer>();
        // The star fades in over 30 frames and is gone 32 frames later. Steam fades in over 90
        // frames, so it is at 30/90 and then 62/90, and it ends within 92 more.
        Frames(30);
        Assert.Equal(1f, star.color.a, 2);
        Assert.Equal(1f / 3, steam.color.a, 2);
        Frames(32);
        Assert.True(star == null);
        Assert.Equal(62f / 90, steam.color.a, 2);
        Frames(28);
        Assert.Equal(1f, steam.color.a, 2);
        Frames(92);
        Assert.True(steam == null);
    }

    [Fact]
    public void FadeManagerLoadsTheSceneAfterItsInterval() {
        Load("Logo");
        // After 55 of the one-second fade's frames, the scene is still Logo with the overlay
        // nearly opaque; ten more frames bring Title.
        FadeManager.Instance.LoadLevel("Title", 1f);
        Frames(55);
        Assert.Equal("Logo", Engine.SceneName);
        Assert.InRange(GUI.color.a, 0.85f, 1f);
        Frames(10);
        Assert.Equal("Title", Engine.SceneName);
    }
}
