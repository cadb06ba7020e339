/*
 * Checks role training, the one-key push and robot gift panels, the run-score and coin bonuses and
 * the role model's animation control, each from a fresh boot. Paid paths run twice: first with
 * billing unpaid, where nothing is granted, then with BillingStandIn.AnswerPaidForTests set.
 * Expected numbers come from the managers and are worked out in the comments below.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Role-property training, one-key push, robot gift, role model animation, bonus maths.
/// </summary>
public class RolesTests : EngineTest
{
    [Fact]
    public void OneKeyTrainingSpendsCoinsAndRaisesUnlockedPropertiesToTheRoleLevel()
    {
        BootToMenu();
        RolePropertyManager mgr = RolePropertyManager.instance;
        RolePropertyConfig role = mgr.GetRoleProperty(100);
        // Experience of 1000 + 1100 brings the role to level 3, the level that training raises
        // properties to.
        mgr.AddExerperience(1000 + 1100);
        Assert.Equal(3, mgr.GetRoleLevel());
        ItemManager.instance.AddItem(ItemID.Coin, 1000);
        // One-key training takes 480 of the 1000 coins up front, then raises property 0 a level at
        // a time: at 2 after half a second, and at the role level, 3, once EndOneKey finishes it.
        // Property 1 stays at 0, five properties are still below max, and a second one-key returns
        // false.
        Assert.True(mgr.OnekeyUpgradeProperty(100, PayPos.模型界面));
        Assert.Equal(1000 - 480, ItemManager.instance.GetItem(ItemID.Coin).Count);
        StandIn.RunSeconds(0.5f);
        Assert.Equal(2, role.GetPropertyLevel(0));
        mgr.EndOneKey();
        Assert.Equal(3, role.GetPropertyLevel(0));
        Assert.Equal(0, role.GetPropertyLevel(1));
        Assert.Equal(5, mgr.GetUnmaxProperty(100).Count);
        Assert.False(mgr.OnekeyUpgradeProperty(100, PayPos.模型界面));
    }

    [Fact]
    public void OneKeyTrainingWithoutCoinsBuysCoinsFirst()
    {
        BootToMenu();
        RolePropertyManager mgr = RolePropertyManager.instance;
        // With no coins one-key still returns true, but it first asks to buy coins; unpaid,
        // nothing is spent or raised.
        Assert.True(mgr.OnekeyUpgradeProperty(100, PayPos.模型界面));
        StandIn.RunSeconds(1f);
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(0, mgr.GetRoleProperty(100).GetPropertyLevel(0));
        BillingStandIn.AnswerPaidForTests = true;
        // Paid, the purchase brings 10000 coins, and one level of property 0 takes 80 of them,
        // leaving 9920.
        mgr.OnekeyUpgradeProperty(100, PayPos.模型界面);
        StandIn.RunSeconds(1f);
        Assert.Equal(10000 - 80, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(1, mgr.GetRoleProperty(100).GetPropertyLevel(0));
    }

    [Fact]
    public void PushOneKeyPanelCountsUpTheFightValueAndBuysMaxLevel()
    {
        BootToMenu();
        PushOneKeyPanel.Show(100);
        PushOneKeyPanel push = UIManager.instance.GetPanel("PushOneKeyPanel").GetComponent<PushOneKeyPanel>();
        Assert.Equal("热情女孩", push.RoleName.text);
        // The fight value counts up to 1000 within three seconds; closing takes half a second to
        // remove the shown panel.
        StandIn.RunSeconds(3f);
        Assert.Equal("1000", push.FightValueLbl.content);
        push.OnClose();
        StandIn.RunSeconds(0.5f);
        Assert.Null(Panel("PushOneKeyPanel"));
        PushOneKeyPanel.Show(100);
        // push still refers to the panel after it is shown again; unpaid, buying leaves role 100
        // at level 1, and paid it goes to level 5, which the roles panel shows.
        push.OnBuyClick();
        Assert.Equal(1, ItemManager.instance.GetItem(100).Level);
        BillingStandIn.AnswerPaidForTests = true;
        push.OnBuyClick();
        StandIn.RunSeconds(1f);
        Assert.Equal(5, ItemManager.instance.GetItem(100).Level);
        Assert.Equal("Lv.5", RolesPanel.instance.RoleLevel.text);
    }

    [Fact]
    public void RobotGiftUnpaidGrantsNothingPaidGrantsTheRobot()
    {
        BootToMenu();
        bool? answer = null;
        RobotGiftPanel.Show(r => answer = r, 300);
        RobotGiftPanel gift = UIManager.instance.GetPanel("RobotGiftPanel").GetComponent<RobotGiftPanel>();
        Assert.Equal("20元", gift.BuyPrice.priceText.text);
        // Unpaid, OnBuy grants nothing and does not answer; only closing answers false, within two
        // frames, and removes the panel.
        gift.OnBuy();
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Robot).Count);
        Assert.Null(answer);
        gift.OnClose();
        StandIn.RunFrames(2);
        Assert.False(answer);
        Assert.Null(UIManager.instance.GetPanel("RobotGiftPanel"));

        BillingStandIn.AnswerPaidForTests = true;
        RobotGiftPanel.Show(r => answer = r, 300);
        // Paid, OnBuy alone answers true within two frames, grants the robot and removes the
        // panel.
        UIManager.instance.GetPanel("RobotGiftPanel").GetComponent<RobotGiftPanel>().OnBuy();
        StandIn.RunFrames(2);
        Assert.True(answer);
        Assert.Equal(1, ItemManager.instance.GetItem(ItemID.Robot).Count);
        Assert.Null(UIManager.instance.GetPanel("RobotGiftPanel"));
    }

    [Fact]
    public void RunScoreAndCoinsGetRolePetAndVipBonuses()
    {
        BootToMenu();
        LTUIInterface ui = LTUIInterface.instance;
        DynamicData.RunScore = 1000;
        GameDataManager.setVal(G_DataType.COIN, 1000);
        // With no bonus the score stays at its base, 1000.
        Assert.Equal(1000, ui.GetPlayerRunScoreWithAdd());
        ItemManager.instance.SetLevel(100, 3);
        ItemManager.instance.AddItem(31, 1);
        GameDataManager.setVal(G_DataType.PET_ID, 31);
        // Role 100 at level 3 with pet 31 equipped adds 200 to the score (1200) and nothing to the
        // coins.
        Assert.Equal(1200, ui.GetPlayerRunScoreWithAdd());
        Assert.Equal(1000, ui.GetPlayerSingleRoundCurrencyWithAdd(ItemID.Coin));
        VipManager.instance.levelUp();
        // A VIP level-up adds a further 50 to the score (1250) and 100 to the coins (1100).
        Assert.Equal(1250, ui.GetPlayerRunScoreWithAdd());
        Assert.Equal(1100, ui.GetPlayerSingleRoundCurrencyWithAdd(ItemID.Coin));
    }

    [Fact]
    public void RoleModelPlaysSelectWeaponAndSkillAndTakesItsAnimationEvents()
    {
        BootToMenu();
        // The chosen role's model is placed under playerPos; its first role effect, hidden here,
        // is on again within two frames.
        DemoSceneManager.instance.SetChoiceRole(100, true);
        UIAnimatorControl ctl = DemoSceneManager.instance.playerPos.GetComponentInChildren<UIAnimatorControl>();
        ctl.rolePars[0].SetActive(false);
        StandIn.RunFrames(2);
        Assert.True(ctl.rolePars[0].activeSelf);
        // Unloading and equipping toggle the first weapon object; the weapon skill's callback runs
        // within a second.
        ctl.UnloadWeapon();
        Assert.False(ctl.weaponObjs[0].activeSelf);
        ctl.EquipWeapon();
        Assert.True(ctl.weaponObjs[0].activeSelf);
        bool ended = false;
        ctl.PlayPlayerWeaponSkillAni(() => ended = true);
        StandIn.RunSeconds(1f);
        Assert.True(ended);

        // animation events on the model (its Animator's object) and on its mesh go up to the control
        PlayerModelAniListener onModel = ctl.animator.GetComponent<PlayerModelAniListener>();
        // HideAni disables the Animator and ShaderAniOver on the mesh turns it back on; ShowEffect
        // followed by ShowRoleEffect puts RoleEffect1 under the control's object.
        onModel.HideAni();
        Assert.False(ctl.animator.enabled);
        ctl.animator.transform.Find("mesh").GetComponent<PlayerModelAniListener>().ShaderAniOver();
        Assert.True(ctl.animator.enabled);
        ctl.ShowEffect();
        onModel.ShowRoleEffect();
        Assert.NotNull(ctl.transform.Find("RoleEffect1(Clone)"));
    }
}
