/*
 * Follows the menu side from boot. After loading, the main panel shows with its panels preloaded
 * but hidden and the menu music playing. The VIP diamond reward is given only once across repeated
 * boots. The tests then cover the menu buttons, dragging and upgrading on the roles page, and the
 * map's level start card. Last come the z order and closing of small panels and the toast stack.
 * Tests that boot more than once keep items and VIP level from one boot to the next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boot, main menu, roles page to a level, menu panels and toasts.
/// </summary>
public class UiTests : EngineTest
{
    /// <summary>
    /// True only while the Panel helper finds a panel by that name.
    /// </summary>
    private static bool Shown(string name)
    {
        return Panel(name) != null;
    }

    [Fact]
    public void BootPreloadsPanelsThenShowsTheMenuWithItsMusic()
    {
        Program.Boot();
        LoadingGameUI loading = UnityEngine.Object.FindObjectOfType<LoadingGameUI>();
        // Two seconds are enough for loading to reach 100%, hide the four preloaded panels and
        // destroy the loading UI.
        StandIn.RunSeconds(2f);
        Assert.Equal("loading... 100%", loading.text.text);
        Assert.True(Shown("MainPanel"));
        foreach (string name in new[] { "DemoRolesPanel1", "DemoWeaponPanel1", "GameLevelsPanel", "GamePausePanel" })
        {
            Assert.NotNull(UIManager.instance.GetPanel(name));
            Assert.False(UIManager.instance.GetPanel(name).activeSelf, name);
        }
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingGameUI>());
        AudioSource bgm = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal("主界面背景音乐", bgm.clip.name);
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void MenuGivesTheVipDailyRewardOnceAndItsButtonsOpenTheirPanels()
    {
        BootToMenu();
        // No diamonds before the VIP level-up. The next boot grants 20 with a toast, and the boot
        // after that grants none.
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        VipManager.instance.levelUp();
        BootToMenu();
        Assert.Equal(20, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        Assert.Equal("钻石x20", UIManager.instance.AlertTipPanel.GetComponentInChildren<Text>().text);
        BootToMenu();
        Assert.Equal(20, ItemManager.instance.GetItem(ItemID.Diamond).Count);

        MainUI main = MainUI.instance;
        // Turning sound off switches music off and swaps the button sprite.
        main.OnSoundButtonClick();
        Assert.False(MusicManager.instance.IsMusicOn);
        Assert.Equal("sy_shengying2", main.musicSprite.sprite.name);
        main.OnHelpButtonClick();
        Assert.Equal(-300f, Panel("HelpPanel").transform.localPosition.z);
        Panel<ClosePanel>("HelpPanel").OnClose();
        Assert.False(Shown("HelpPanel"));

        // StartGame takes null here and still swaps the main panel for the roles page.
        main.StartGame(null);
        Assert.False(Shown("MainPanel"));
        Assert.True(Shown("DemoRolesPanel1"));
    }

    [Fact]
    public void MenuReachesALevelThroughTheRolesPageAndTheMap()
    {
        BootToMenu();
        MainUI.instance.StartGame(null);
        RolesUI roles = Panel<RolesUI>(RolesUI.Name);
        Assert.Equal("热情女孩", roles.RoleName.text);
        Transform pos = DemoSceneManager.instance.playerPos.transform;
        // Dragging -30 on x turns the player 30 degrees about y, checked to three decimals.
        Program.Drag("UIManager/UIRoot/DemoRolesPanel1(Clone)/dragArea", -30f, 0f);
        Assert.Equal(30f, pos.localEulerAngles.y, 3);
        ItemManager.instance.SetLevel(850, 6);
        pos.GetComponentInChildren<UIDriverControl>().OnGunUpgradeHalf();
        Assert.True(pos.GetComponentInChildren<WeaponDriver>().evoParts[1].activeSelf);

        roles.ShowFightValue();
        Panel<UIFightValuePanel>(UIFightValuePanel.Name).OnClose();
        Panel<RolesPanel>(RolesPanel.Name).StartGame();
        GameLevelsPanel map = Panel<GameLevelsPanel>(GameLevelsPanel.Name);
        Assert.Equal("Boss1", map.bossTrans.Find("boss1").GetComponent<UIBossAvatarItem>().boosSprite.sprite.name);
        map.newLevels[0].StartGame();
        CommonPushPanel push = Panel("DemoStartPanel").GetComponentInChildren<CommonPushPanel>();
        Assert.False(push.VIPName.gameObject.activeInHierarchy);
        GameObject particle = push.pushObj.GetComponent<PushItemUI>().cardParticle;
        // The card particle is switched off by hand. It is back on by 2.1 s and off again two
        // seconds later.
        particle.SetActive(false);
        StandIn.RunSeconds(2.1f);
        Assert.True(particle.activeSelf);
        StandIn.RunSeconds(2f);
        Assert.False(particle.activeSelf);
    }

    [Fact]
    public void SmallPanelsOpenAndClose()
    {
        BootToMenu();
        // Each panel shown is placed 500 above the current top z.
        int top = UIManager.instance.GetTopPanelZ();
        CUUserPanel.Show();
        Assert.Equal(top + 500, UIManager.instance.GetTopPanelZ());
        // Confirm and the gift panel's close need a frame before the panel is gone, while the
        // customer service panel's close hides it at once.
        Panel("CUUserPanel").GetComponent<CUUserPanel>().OnClickConfirm();
        StandIn.RunFrames(1);
        Assert.Null(Panel("CUUserPanel"));

        MainUI.instance.OpenKefu();
        KefuUI kefu = Panel("KefuPanel").GetComponent<KefuUI>();
        kefu.OnClose();
        Assert.False(Shown("KefuPanel"));

        FreeDiamondGiftPanel.Show(100);
        Panel("FreeDiamondGiftPanel").GetComponent<FreeDiamondGiftPanel>().OnClose();
        StandIn.RunFrames(1);
        Assert.Null(Panel("FreeDiamondGiftPanel"));
    }

    [Fact]
    public void GamePushMenuLeavesTheLevelForTheRolesPanel()
    {
        BootToMenu();
        EnterLevel(0);
        UIManager.instance.ShowPanel(GamePushPanel.Name);
        // Leaving hides both the push and run panels at once; the roles panel appears within half
        // a second.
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
        // After 0.6 s the first toast sits at y 250 and z -1000 in its Show state.
        Assert.Equal(new Vector3(0, 250, -1000), first.localPosition);
        Assert.Equal(TipMoveState.Show, first.GetComponent<AlertItem>().TipState);

        // A second tip pushes the first up by 100 to y 350; all tips are gone 2.2 s later.
        UIManager.instance.showMyTips("second", false);
        Assert.Equal(350f, first.localPosition.y);
        Assert.Equal("second", tips.GetChild(1).GetComponent<Text>().text);
        StandIn.RunSeconds(2.2f);
        Assert.Equal(0, tips.childCount);

        // Two toasts in the same frame leave only one child, the later one.
        UIManager.instance.showAlertTip("a");
        UIManager.instance.showAlertTip("b");
        StandIn.RunFrames(1);
        Assert.Equal("b", tips.GetComponentInChildren<Text>().text);
        Assert.Equal(1, tips.childCount);
    }
}
