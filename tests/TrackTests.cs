/*
 * Checks components on level objects. Coins spin faster each frame. On the boss level the bomb
 * bobs, then attack points appear group by group, and tapping them all wins the level.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// In-run components on a level's objects.
/// </summary>
public class TrackTests : EngineTest
{
    [Fact]
    public void GoldRotSpinsTheTracksCoinsFasterEachFrame()
    {
        BootToMenu();
        EnterLevel(0);
        Transform coin = GameObject.Find("Coin3").transform;
        float before = coin.localEulerAngles.z;
        StandIn.RunFrames(1);
        // Adding 360 before the modulo keeps the step positive across the wrap, e.g. 350 to 10
        // gives 20 rather than -340.
        float first = (coin.localEulerAngles.z - before + 360f) % 360f;
        before = coin.localEulerAngles.z;
        StandIn.RunFrames(1);
        float second = (coin.localEulerAngles.z - before + 360f) % 360f;
        Assert.True(first > 0f && second > first, first + " then " + second);
    }

    [Fact]
    public void BossLevelsBombBobsAndTheLevelIsWonByTappingTheBossAttackPointsGroupByGroup()
    {
        BootToMenu();
        // Stars on levels 1 to 3 open level index 3.
        for (int id = 1; id <= 3; id++)
        {
            PlayerPrefs.SetInt("ModelLevelStar" + id, 1);
        }
        EnterLevel(3);
        Transform bomb = GameObject.Find("BossBomb").transform;
        float height = bomb.localPosition.y;
        StandIn.RunSeconds(0.1f);
        Assert.NotEqual(height, bomb.localPosition.y);
        RunUntil(() => GameObject.Find("Boss/Point1/AttackPoint(Clone)") != null);
        Assert.True(GameObject.Find("BossBomb") == null);
        // Each group is tapped twice. Point3's attack point must exist only on the Point3 passes,
        // so group 3 appears only after Point2's two taps.
        foreach (string point in new[] { "Point1", "Point1", "Point2", "Point2", "Point3", "Point3" })
        {
            Assert.Equal(point == "Point3", GameObject.Find("Boss/Point3/AttackPoint(Clone)") != null);
            Program.Tap("Boss/" + point + "/AttackPoint(Clone)");
            StandIn.RunFrames(1);
        }
        // Seven seconds after the last tap the result panel shows the next-level label.
        StandIn.RunSeconds(7f);
        Assert.Equal("下一关", Panel<GameResultUI>("GameResultPanel").restartText.text);
        Assert.Equal(5, ModelLevelManager.instance.lastLevelIndex());
    }
}
