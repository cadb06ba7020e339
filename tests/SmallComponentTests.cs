using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J43: small UI and scene components.</summary>
public class SmallComponentTests : EngineTest
{
    [Fact]
    public void CrossItemSpreadsItsPartsAndColoursItsCrosses()
    {
        CrossItem cross = Spawn<CrossItem>("CrossItem.crossPart = 2\nCrossItem.crosses = 1\nCrossItem.disPercent = 0.5");
        cross.targetPosiTion.Add(Vector3.up);
        cross.targetPosiTion.Add(Vector3.left);
        StandIn.RunFrames(1);
        Assert.Equal(new Vector3(0f, 5f, 0f), cross.crossPart[0].localPosition);
        Assert.Equal(new Vector3(-5f, 0f, 0f), cross.crossPart[1].localPosition);
        cross.SetColor(true);
        Assert.Equal(Color.red, cross.crosses[0].color);
        cross.SetColor(false);
        Assert.Equal(Color.green, cross.crosses[0].color);
    }

    [Fact]
    public void PetWavePositionBobsWithTime()
    {
        PetWavePosition pet = Spawn<PetWavePosition>("PetWavePosition.positionScale = 2");
        StandIn.RunFrames(10);
        Assert.Equal(Mathf.Sin(Time.time) * 2f, pet.transform.localPosition.y, 3);
    }

    [Fact]
    public void CameraTextureShowsItsRenderTexture()
    {
        CameraTexture view = Spawn<CameraTexture>("MeshRenderer");
        Assert.NotNull(view.t);
        Assert.Same(view.t, view.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void CgStartRoleStartsTheCameraAnimation()
    {
        CgStartRole role = Spawn<CgStartRole>();
        role.cameraAnimator.enabled = false;
        role.CameraStartMove();
        Assert.True(role.cameraAnimator.enabled);
    }

    [Fact]
    public void PushItemUIShowsThenHidesItsParticle()
    {
        GameObject item = StandIn.Build("item", "PushItemUI\nPushItemUI.waitTime = 1");
        GameObject particle = item.GetComponent<PushItemUI>().cardParticle;
        particle.SetActive(false);
        StandIn.RunSeconds(1.1f);
        Assert.True(particle.activeSelf);
        StandIn.RunSeconds(1f);
        Assert.False(particle.activeSelf);
    }
}
