using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot, main menu, scene transition, small panels and toasts (J11, J12, J18, J26, J27).</summary>
public class UiTests : EngineTest
{
    private static List<string> LogOf(Action action)
    {
        List<string> lines = new List<string>();
        Action<string, string, LogType> add = (text, stack, type) => lines.Add(text);
        Application.logMessageReceived += add;
        try
        {
            action();
        }
        finally
        {
            Application.logMessageReceived -= add;
        }
        return lines;
    }

    private static bool Shown(string name)
    {
        return Panel(name) != null;
    }

    [Fact]
    public void BootPreloadsPanelsThenShowsTheMenuWithItsMusic()
    {
        Program.Boot();
        LoadingGameUI loading = UnityEngine.Object.FindObjectOfType<LoadingGameUI>();
        StandIn.RunSeconds(2f);
        Assert.Equal("loading... 100%", loading.text.text);
        Assert.True(Shown("MainPanel"));
        foreach (string name in new[] { "DemoRolesPanel1", "DemoWeaponPanel1", "GameLevelsPanel", "GamePausePanel" })
        {
            Assert.NotNull(UIManager.instance.GetPanel(name));
            Assert.False(UIManager.instance.GetPanel(name).activeSelf, name);
        }
        Assert.Null(Panel("CUUserPanel"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingGameUI>());
        Assert.Equal("主界面背景音乐", MusicManager.instance.bgmSource.clip.name);
        Assert.True(MusicManager.instance.bgmSource.isPlaying);
    }

    [Fact]
    public void MenuGivesTheVipDailyRewardOnceAndItsButtonsOpenTheirPanels()
    {
        VipManager.instance.levelUp();
        BootToMenu();
        Assert.Equal(20, ItemManager.instance.GetItem(ItemID.钻石).Count);
        Assert.Equal("钻石x20", UIManager.instance.AlertTipPanel.GetComponentInChildren<Text>().text);
        Assert.False(VipManager.instance.isTodayCanGetDailyReward());

        MainUI main = MainUI.instance;
        main.OnSoundButtonClick();
        Assert.False(MusicManager.instance.IsMusicOn);
        Assert.Equal("sy_shengying2", main.musicSprite.sprite.name);
        main.OnHelpButtonClick();
        Assert.Equal(-300f, Panel("HelpPanel").transform.localPosition.z);
        Assert.Contains(LogOf(main.OnClose), l => l.Contains("ExitGame"));

        main.StartGame(null);
        Assert.False(Shown("MainPanel"));
        Assert.True(Shown("DemoRolesPanel1"));
    }

    [Fact]
    public void SmallPanelsOpenAndClose()
    {
        BootToMenu();
        int top = UIManager.instance.GetTopPanelZ();
        CUUserPanel.Show();
        Assert.Equal(top + 500, UIManager.instance.GetTopPanelZ());
        Panel("CUUserPanel").GetComponent<CUUserPanel>().OnClickConfirm();
        StandIn.RunFrames(1);
        Assert.Null(Panel("CUUserPanel"));

        MainUI.instance.OpenKefu();
        KefuUI kefu = Panel("KefuPanel").GetComponent<KefuUI>();
        kefu.OnComplain();
        Assert.Contains("kefu", Application.openedURL);
        kefu.OnClose();
        Assert.False(Shown("KefuPanel"));

        FreeDiamondGiftPanel.Show(100);
        Panel("FreeDiamondGiftPanel").GetComponent<FreeDiamondGiftPanel>().OnClose();
        StandIn.RunFrames(1);
        Assert.Null(Panel("FreeDiamondGiftPanel"));

        MainUI.instance.OnSetupButtonClick();
        GetFuLiBtn fuli = MainUI.instance.setupPanel.GetComponent<GetFuLiBtn>();
        Assert.Empty(LogOf(fuli.OnClickToGetFuLi));
        TestIOS.instance.isTestIOS = true;
        Assert.Contains(LogOf(fuli.OnClickToGetFuLi), l => l.Contains("ShowJoinGroupView"));
    }

    [Fact]
    public void GamePushMenuReturnsToTheRolesPanel()
    {
        BootToMenu();
        UIManager.instance.ShowPanel("GameRunPanel");
        UIManager.instance.ShowPanel(GamePushPanel.Name);
        Panel(GamePushPanel.Name).GetComponent<GamePushPanel>().OnMenu();
        Assert.False(Shown(GamePushPanel.Name));
        Assert.False(Shown("GameRunPanel"));
        StandIn.RunSeconds(0.5f);
        Assert.True(Shown("RolesPanel"));
    }

    [Fact]
    public void ToastMovesInStaysLeavesAndIsDestroyed()
    {
        BootToMenu();
        Transform tips = UIManager.instance.AlertTipPanel.transform;
        UIManager.instance.showAlertTip("first");
        StandIn.RunSeconds(0.6f);
        Transform first = tips.GetChild(0);
        Assert.Equal(new Vector3(0, 250, -1000), first.localPosition);
        Assert.Equal(TipMoveState.Show, first.GetComponent<AlertItem>().TipState);

        UIManager.instance.showMyTips("second", false);
        Assert.Equal(350f, first.localPosition.y);
        Assert.Equal("second", tips.GetChild(1).GetComponent<Text>().text);
        StandIn.RunSeconds(2.2f);
        Assert.Equal(0, tips.childCount);

        UIManager.instance.showAlertTip("a");
        UIManager.instance.showAlertTip("b");
        StandIn.RunFrames(1);
        Assert.Equal("b", tips.GetComponentInChildren<Text>().text);
        Assert.Equal(1, tips.childCount);
    }
}
