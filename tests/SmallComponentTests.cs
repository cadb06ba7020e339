/*
 * Boots the loading screen on a 768×1024 screen and checks how it scales, fills and scrolls. It
 * then opens the device panel and follows its skill preview through marking, laser hit and
 * obstacle removal, back to the fight value panel.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Small UI and scene components, on the screens the program builds.
/// </summary>
public class SmallComponentTests : EngineTest
{
    [Fact]
    public void LoadingScreenFillsItsBarScrollsItsBackdropAndFitsPadScreens()
    {
        // The screen size is put back in finally, so later tests get the original size even if
        // boot throws.
        int w = Screen.width, h = Screen.height;
        Screen.width = 768;
        Screen.height = 1024;
        try
        {
            Program.Boot();
        }
        finally
        {
            Screen.width = w;
            Screen.height = h;
        }
        LoadingGameUI loading = Object.FindObjectOfType<LoadingGameUI>();
        // On this 768×1024 screen the loading picture is scaled to 1.2 in x and y.
        Assert.Equal(new Vector3(1.2f, 1.2f, 1f), loading.transform.Find("picture").localScale);
        StandIn.RunFrames(1);
        // Half a second after progress is set to 0.5, the bar mask is wider than 10 and the
        // backdrop has scrolled below -40.
        loading.SetProgress(0.5f);
        StandIn.RunSeconds(0.5f);
        Assert.True(loading.sliderItem.MaskHide.rect.width > 10f);
        Assert.True(loading.GetComponent<BacLoop>().bac[0].transform.localPosition.y < -40f);
    }

    [Fact]
    public void DevicePanelsSkillPreviewMarksAndLasersTheObstacles()
    {
        BootToMenu();
        DemoDevicePanel.Show(300);
        DemoDevicePanel device = Panel<DemoDevicePanel>(DemoDevicePanel.Name);
        device.OnClickSkill();
        StandIn.RunSeconds(0.3f);
        Assert.Equal(new Vector3(0f, 5f, 0f), GameObject.Find("mark(Clone)").GetComponent<CrossItem>().crossPart[0].localPosition);
        Transform obstacle = DemoSceneManager.instance.PrevBox.ObstaclePos[0].GetChild(0);
        StandIn.RunSeconds(1f);
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
        StandIn.RunSeconds(1f);
        // The == null comparison uses Unity's overloaded equality, so it is true once the obstacle
        // has been destroyed.
        Assert.True(obstacle == null);
        Assert.Null(GameObject.Find("laser(Clone)"));
        device.OnClose();
        Assert.Null(Panel(DemoDevicePanel.Name));
        Assert.NotNull(Panel(UIFightValuePanel.Name));
    }
}
