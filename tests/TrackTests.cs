using UnityEngine;
using Xunit;

/// <summary>
/// 002_part components on a level's objects (J04, J06, J07).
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
        float first = (coin.localEulerAngles.z - before + 360f) % 360f;
        before = coin.localEulerAngles.z;
        StandIn.RunFrames(1);
        float second = (coin.localEulerAngles.z - before + 360f) % 360f;
        Assert.True(first > 0f && second > first, first + " then " + second);
    }

    [Fact]
    public void BossBombBobsThenExplodesOnTrigger()
    {
        BossBomb bomb = Spawn<BossBomb>("BoxCollider");
        bomb.SendMessage("GetCurve");
        bomb.transform.position = new Vector3(0f, 0f, 10f);
        StandIn.RunFrames(5);
        Assert.NotEqual(0f, bomb.transform.position.y);
        StandIn.Build("Player", "BoxCollider").transform.position = new Vector3(0f, 0f, 10f);
        StandIn.RunFrames(1);
        Assert.True(bomb == null);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
    }

    [Fact]
    public void BossAttackPointCtrlWalksEachAttacksGroupsAndStaysOnTheLast()
    {
        GameObject go = new GameObject("boss");
        go.SetActive(false);
        BossAttackPointCtrl ctrl = go.AddComponent<BossAttackPointCtrl>();
        ctrl.AttackPointIDs = new[] { "2,1", "1" };
        ctrl.AttackPointTRs = new[] { new BossAttackPointData { trans = new Transform[1] }, new BossAttackPointData { trans = new Transform[2] } };
        go.SetActive(true);
        Assert.Equal(2, ctrl.GetAttackPointTransforms(1).Length);
        Assert.Equal(1, ctrl.GetTransIDByAttackID(1));
        Assert.Equal(1, ctrl.GetTransIDByAttackID(1));
        Assert.Same(ctrl.AttackPointTRs[0], ctrl.GetAttackPointDataByAttackID(2));
    }
}
