/*
 * Checks how GameData ranks a round: a failed round gets LV_NON whatever its time, and otherwise
 * GetLevel maps the finish time to a rank by thresholds.
 */
using UnityEngine;
using Xunit;

public class GameDataTests {
    public GameDataTests() { Engine.Reset(); }

    [Fact]
    public void GetLevelRanksAFailedRoundAndEachThresholdEdge() {
        var data = new GameObject("GameData").AddComponent<GameData>();
        data.IsFailure = true;
        Assert.Equal(GameData.LEVEL.LV_NON, data.GetLevel());
        data.IsFailure = false;
        // Each pair sits just either side of an edge, so 35.1 is still LV_KAMI while 35.2 is
        // already LV_SENNIN.
        var edges = new (float, GameData.LEVEL)[] {
            (34.99f, GameData.LEVEL.LV_KAMIGOE), (35f, GameData.LEVEL.LV_KAMI), (35.1f, GameData.LEVEL.LV_KAMI),
            (35.2f, GameData.LEVEL.LV_SENNIN), (36f, GameData.LEVEL.LV_SENNIN), (36.1f, GameData.LEVEL.LV_TATSUJIN),
            (37f, GameData.LEVEL.LV_TATSUJIN), (37.1f, GameData.LEVEL.LV_IPPAN), (39f, GameData.LEVEL.LV_IPPAN),
            (39.1f, GameData.LEVEL.LV_SHIROUTO),
        };
        foreach (var (time, level) in edges) {
            data.Time = time;
            Assert.Equal(level, data.GetLevel());
        }
    }
}
