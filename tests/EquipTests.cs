/*
 * Drives the menu's 3D start scene and the weapon, pet, preview, fight-value and unlock panels
 * through their public handlers, then checks the texts, item counts and objects they leave behind.
 * Each test starts from the base class's fresh state, so currencies start at zero and are added
 * here before any purchase. Time moves only inside StandIn.RunFrames or RunSeconds, so each
 * animated or loading step is followed by one of them before its result is read. Billing answers
 * unpaid until a test sets BillingStandIn.AnswerPaidForTests, so one handler can be checked both
 * ways.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The 3D menu scene, the weapon screen and the panels around it.
/// </summary>
public class EquipTests : EngineTest
{
    /// <summary>
    /// The menu as the player sees it once the start-up gift offer is closed.
    /// </summary>
    private static void MenuWithCurrency(int diamonds, int coins)
    {
        BootToMenu();
        // GetPanel is used rather than Panel, so the gift offer is closed whether or not it is
        // showing; the half second afterwards lets the menu settle before a test reads it.
        UIManager.instance.GetPanel("LittleGiftPanel").GetComponent<LittleGiftPanel>().OnClose();
        ItemManager.instance.AddItem(ItemID.Diamond, diamonds);
        ItemManager.instance.AddItem(ItemID.Coin, coins);
        StandIn.RunSeconds(0.5f);
    }

    private static string Text(Component panel, string child)
    {
        // Find takes a slash path relative to the panel, such as "BuyPrice/priceText"; a missing
        // child gives null and the GetComponent call then throws, so a renamed child fails the
        // test here.
        return panel.transform.Find(child).GetComponent<Text>().text;
    }

    [Fact]
    public void StartSceneSwapsTheRoleModelAndZoomsBetweenMenuAndRoles()
    {
        BootToMenu();
        StartSceneCtrl start = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
        // The role's model appears under the boat's pos1 only after frames run, hence the two
        // seconds before it is looked for.
        start.UpdateBoatAndRoles(101);
        StandIn.RunSeconds(2f);
        Assert.True(start.IsHaveModel());
        Assert.Equal("Role101(Clone)", start.Boat.Find("pos1").GetChild(0).name);
        // ZoomOut and ZoomIn are reached by name through SendMessage: zooming out removes the
        // model and shows MainPanel, zooming in brings back both the model and the roles panel.
        start.SendMessage("ZoomOut");
        StandIn.RunSeconds(0.5f);
        Assert.Null(GameObject.Find("Role101(Clone)"));
        Assert.True(UIManager.instance.GetPanel("MainPanel").activeSelf);
        start.SendMessage("ZoomIn");
        StandIn.RunSeconds(0.5f);
        Assert.NotNull(GameObject.Find("Role101(Clone)"));
        Assert.True(UIManager.instance.GetPanel(RolesUI.Name).activeSelf);

        // two switches within the old model's destroy delay: only the newest model stays, with one animator control
        start.UpdateBoatAndRoles(102);
        // Right after the switch to 102, the old model is still present and still carries exactly
        // one UIAnimatorControl.
        Assert.Single(GameObject.Find("Role101(Clone)").GetComponents<UIAnimatorControl>());
        StandIn.RunSeconds(0.5f);
        start.UpdateBoatAndRoles(103);
        StandIn.RunSeconds(2f);
        Transform pos1 = start.Boat.Find("pos1");
        // A single child shows that neither 101's nor 102's model was left under pos1.
        Assert.Equal(1, pos1.childCount);
        Assert.Equal("Role103(Clone)", pos1.GetChild(0).name);
    }

    [Fact]
    public void WeaponScreenBrowsesBuysUpgradesEvolvesImbuesAndStartsTheGame()
    {
        MenuWithCurrency(400, 20000);
        DemoWeaponUI.Show(850, OpenUIFrom.UIFight);
        DemoWeaponUI ui = DemoWeaponUI.instance;
        Assert.Equal("武器1", ui.nameText.text);
        Assert.Equal("150", Text(ui, "BuyPrice/priceText"));
        // Next and previous step through the weapon list, so the buy below is of 850 again.
        ui.OnNextClick();
        Assert.Equal("武器2", ui.nameText.text);
        ui.OnPreClick();
        // 850 costs 150 diamonds: 400 - 150 leaves the "250" checked next.
        ui.OnBuyClick();
        Assert.Equal(1, ItemManager.instance.GetItem(850).Count);
        Assert.Equal("250", ui.diamondText.text);

        // The upgrade takes level 1 to 2 and costs 2000 coins (20000 - 2000 = 18000); the star
        // effect starts at TargetPos[0] and is hidden again after a second of frames, when the
        // cooldown text shows its new value.
        ui.OnUpgradeClick();
        Assert.Equal(2, ItemManager.instance.GetItem(850).Level);
        Assert.Equal("18000", ui.coinText.text);
        Assert.True(ui.MoveStarUp.activeSelf);
        Assert.Equal(ui.TargetPos[0], ui.MoveEndEffect.transform.localPosition);
        StandIn.RunSeconds(1f);
        Assert.False(ui.MoveStarUp.activeSelf);
        Assert.Equal("18秒", ui.CurCD.text);

        ItemManager.instance.SetLevel(850, 5);
        // Showing the screen again after SetLevel redraws it, and only then is the evolve button
        // checked; evolving raises the item to level 6 and the evolve level to 2.
        DemoWeaponUI.Show(850, OpenUIFrom.UIFight);
        Assert.True(ui.BtnEvo.activeSelf);
        ui.OnEvoEquip();
        Assert.Equal(6, ItemManager.instance.GetItem(850).Level);
        Assert.Equal(2, EquipManagerV2.instance.GetEquipAttribute(850).m_EvoLevel);

        ui.OnOpenImbueUI();
        // One imbue gives imbue level 1; the damage text is read only after a second of frames.
        ui.OnImbueClick();
        Assert.Equal(1, EquipManagerV2.instance.GetImbueLevel(850));
        StandIn.RunSeconds(1f);
        Assert.Equal("10", ui.CurDamage.text);
        ui.OnClose();
        ui.OnClickSkill();
        Assert.True(UIManager.instance.GetPanel("PreviewPanel").activeSelf);
        PreviewPanel.Hide();

        // Opened from UIFight, the screen hides itself on StartGame and the level map is shown.
        ui.StartGame();
        Assert.False(ui.gameObject.activeSelf);
        Assert.True(UIManager.instance.GetPanel("GameLevelsPanel").activeSelf);
    }

    [Fact]
    public void WeaponGiftGrantsEveryWeaponOnlyWhenPaid()
    {
        MenuWithCurrency(0, 0);
        DemoWeaponUI.Show(850, OpenUIFrom.UISelectRole);
        // With no currency and billing unpaid, the gift leaves all six weapons locked; the same
        // call once paid unlocks every weapon.
        DemoWeaponUI.instance.OnBuyGift();
        Assert.Equal(6, EquipManagerV2.instance.GetLockedEquipId().Count);
        BillingStandIn.AnswerPaidForTests = true;
        DemoWeaponUI.instance.OnBuyGift();
        Assert.True(EquipManagerV2.instance.IsAllWeaponGot());
    }

    [Fact]
    public void PetDownloadScreenShowsTheLastLoadedPetsSpine()
    {
        MenuWithCurrency(0, 0);
        PetDowlandUI.Show();
        // With nothing previewed yet, the download screen shows pet 31's spine.
        Assert.Equal("PetSpine31(Clone)", PetDowlandUI.instance.petPos.GetChild(0).name);
        PreviewPanel.Show(33, PreviewType.预览宠物, 300, OpenUIFrom.GameLevels);
        StandIn.RunSeconds(0.5f);
        // After pet 33 is previewed, showing the screen again and running one frame leaves exactly
        // one child under petPos, pet 33's spine.
        PetDowlandUI.Show();
        StandIn.RunFrames(1);
        Assert.Equal(1, PetDowlandUI.instance.petPos.childCount);
        Assert.Equal("PetSpine33(Clone)", PetDowlandUI.instance.petPos.GetChild(0).name);
    }

    [Fact]
    public void WeaponPreviewShowsTheSkillThenBuysAndRoutesToTheWeaponScreen()
    {
        MenuWithCurrency(200, 0);
        // Weapon 851 is not owned, so the preview offers an immediate buy; after half a second the
        // preview box holds one role model.
        PreviewPanel.Show(851, PreviewType.预览武器, 500);
        PreviewPanel preview = Panel<PreviewPanel>("PreviewPanel");
        Assert.Equal("武器2", Text(preview, "ItemName"));
        Assert.Equal("火焰拳", Text(preview, "SkillName"));
        Assert.Equal("立即购买", Text(preview, "BtnText"));
        StandIn.RunSeconds(0.5f);
        Assert.Equal(1, DemoSceneManager.instance.PrevBox.rolePos.childCount);
        // Buying with the 200 diamonds closes the preview, empties the preview box, removes the
        // skill effect object and lands on the weapon screen.
        preview.OnBuyClick();
        StandIn.RunSeconds(0.5f);
        Assert.Equal(1, ItemManager.instance.GetItem(851).Count);
        Assert.False(preview.gameObject.activeSelf);
        Assert.Equal(0, DemoSceneManager.instance.PrevBox.rolePos.childCount);
        Assert.DoesNotContain(StandIn.AllLiveObjects(), g => g.name == "WeaponSkillPref(Clone)");
        Assert.True(DemoWeaponUI.instance.gameObject.activeSelf);
        Assert.Equal("2000", Text(DemoWeaponUI.instance, "UpgradePrice/priceText"));
    }

    [Fact]
    public void FightValuePanelCountsUpAndOpensTheWeaponScreen()
    {
        MenuWithCurrency(0, 0);
        ItemManager.instance.AddItem(850, 1);
        // The percent starts at 0% and counts up over the five seconds; with 850 owned, WeaponPos
        // holds one model and LackWeapon stays hidden.
        UIFightValuePanel.Show(100, false);
        UIFightValuePanel panel = UIFightValuePanel.instance;
        Assert.Equal("0%", panel.PercentLbl.text);
        StandIn.RunSeconds(5f);
        Assert.NotEqual("0%", panel.PercentLbl.text);
        Assert.Equal(1, panel.WeaponPos.childCount);
        Assert.False(panel.LackWeapon.activeSelf);
        panel.ShowWeaponUI();
        // The panel may be destroyed (Unity's null comparison then holds) or only hidden, so both
        // are accepted; closing the weapon screen brings the fight-value panel back.
        Assert.True(panel == null || !panel.gameObject.activeSelf);
        Assert.True(DemoWeaponUI.instance.gameObject.activeSelf);
        DemoWeaponUI.instance.OnClose();
        Assert.True(UIManager.instance.GetPanel(UIFightValuePanel.Name).activeSelf);
    }

    [Fact]
    public void UnlockDialogBuysWithDiamondsOrAnswersFalse()
    {
        MenuWithCurrency(100, 0);
        bool? answer = null;
        // 100 diamonds is short of 851's price of 150, so confirming answers false and grants
        // nothing.
        UnLockItemUI.Show(851, r => answer = r, PayPos.武器大师);
        UnLockItemUI dialog = Panel<UnLockItemUI>(UnLockItemUI.Name);
        Assert.Equal("是否花费150钻石", dialog.priceLabel.text);
        Assert.Equal("购买武器2?", dialog.roleName.text);
        dialog.OnConfirm();
        Assert.False(answer);
        Assert.Equal(0, ItemManager.instance.GetItem(851).Count);

        // With 200 diamonds the second confirm pays, answers true, grants the weapon and removes
        // the dialog, so GetPanel no longer finds it.
        ItemManager.instance.AddItem(ItemID.Diamond, 100);
        UnLockItemUI.Show(851, r => answer = r, PayPos.武器大师);
        Panel<UnLockItemUI>(UnLockItemUI.Name).OnConfirm();
        Assert.True(answer);
        Assert.Equal(1, ItemManager.instance.GetItem(851).Count);
        Assert.Null(UIManager.instance.GetPanel(UnLockItemUI.Name));
    }
}
