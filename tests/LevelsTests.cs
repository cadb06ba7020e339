/*
 * Plays the level map and a level's whole course: map pages, level buttons and the detail panel,
 * the door-closing scene load, push offers, resurrection, results, the challenge chest, pause and
 * two module panels. Progress is set up by writing the ModelLevelStar PlayerPrefs keys before the
 * map or a level is opened. A level is then played by running frames, with RunTapping where it
 * counts kills. Every step that animates or loads a scene is followed by RunSeconds, RunFrames,
 * RunUntil or DoorClosed before its panel is read, because nothing advances between those calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level map, level detail, scene transition, push offers, results, resurrect, challenge, pause.
/// </summary>
public class LevelsTests : EngineTest
{
    private static string LastAlert()
    {
        // The last Text under AlertTipPanel is taken as the newest alert; with none, tips.Length -
        // 1 is -1 and the index throws.
        Text[] tips = UIManager.instance.transform.Find("AlertTipPanel").GetComponentsInChildren<Text>();
        return tips[tips.Length - 1].text;
    }

    /// <summary>
    /// Runs the level on for some seconds, tapping each enemy that has surfaced beside the boat.
    /// </summary>
    private static void RunTapping(float seconds)
    {
        // The set lets each enemy be pressed once, even when it is found again on later steps.
        HashSet<TapAttack> tapped = new HashSet<TapAttack>();
        // Quarter-second steps: 52 seconds make 208 passes and 9 seconds make 36.
        for (float t = 0f; t < seconds; t += 0.25f)
        {
            foreach (TapAttack enemy in Object.FindObjectsOfType<TapAttack>())
            {
                Vector3 ahead = enemy.transform.position - PlayerControl.Instance.trans.position;
                // Only enemies ahead of the boat by less than 20 along z are pressed; one still
                // further ahead stays out of the set and is tried again on a later pass.
                if (ahead.z > 0f && ahead.z < 20f && tapped.Add(enemy))
                {
                    // The press goes to finger 0 at the enemy's screen point, and one frame runs
                    // so it is read before the next enemy is pressed.
                    Input.StandInPress(0, Camera.main.WorldToScreenPoint(enemy.transform.position));
                    StandIn.RunFrames(1);
                }
            }
            StandIn.RunSeconds(0.25f);
        }
    }

    [Fact]
    public void LevelMapShowsCurrencyLevelsPagesAndStory()
    {
        BootToMenu();
        // The coins are added after boot so the map's coin text has a known value, 120.
        ItemManager.instance.AddItem(ItemID.Coin, 120);
        // the map is preloaded at boot; its challenge shows once Show reads the challenge's state
        GameLevelsPanel map = GameLevelsPanel.instance;
        // The challenge button is hidden first, so finding it active after Show shows that Show
        // turned it on.
        map.specialLevels[0].gameObject.SetActive(false);
        GameLevelsPanel.Show();
        Assert.Equal("120", map.coinText.text);
        // newLevels is zero-based: index 11 is the level labelled 12.
        Assert.Equal("12", map.newLevels[11].levelIdLabel.text);
        Assert.Equal("地图1", map.nameText.text);
        Assert.True(map.specialLevels[0].gameObject.activeSelf);
        Assert.Equal("怪兽出现在海面上了！", Panel<StoryPanel>("StoryPanel").contentText.text);
        // Next page changes the map name and shows the previous-page button; the kill-beast entry
        // opens its panel, and closing the map leaves no GameLevelsPanel shown.
        map.OnNextPage();
        Assert.Equal("地图2", map.nameText.text);
        Assert.True(map.preBtn.activeSelf);
        map.EnterKillBeast();
        Assert.NotNull(Panel<KillBeastPanel>("KillBeastPanel"));
        map.OnClose();
        Assert.Null(Panel<GameLevelsPanel>("GameLevelsPanel"));

        // level 1 won, the game started again: boss 1's move to level 2 shows once, then it stands there
        PlayerPrefs.SetInt("ModelLevelStar1", 1);
        // Booting again rebuilds the managers with level 1 won; after three seconds boss 1's first
        // action at level 2 is stayIn.
        BootToMenu();
        GameLevelsPanel.Show();
        StandIn.RunSeconds(3f);
        Assert.Equal(UIBossActionType.stayIn, UIBossActionManager.instance.GetBossActions(2)[0].acType);
    }

    [Fact]
    public void LevelButtonOpensTheDetailOrSaysWhyNot()
    {
        BootToMenu();
        GameLevelsPanel.Show();
        List<LevelItem> items = GameLevelsPanel.instance.newLevels;
        // Index 5, level 6, is refused with an alert while no level is won.
        items[5].StartGame();
        Assert.Equal("上一关尚未通过，无法进入游戏！", LastAlert());
        for (int id = 1; id <= 11; id++)
        {
            PlayerPrefs.SetInt("ModelLevelStar" + id, 1);
        }
        // With levels 1 to 11 won, level 12 is still refused, with a different alert, and no
        // detail panel opens; level 2 then opens its detail.
        items[11].StartGame();
        Assert.Equal("已获得星星数不足，无法开启本关卡！", LastAlert());
        Assert.Null(Panel<DemoStartUI>("DemoStartPanel"));
        items[1].StartGame();
        Assert.Equal("坚持·穿越风暴", Panel<DemoStartUI>("DemoStartPanel").nameText.text);
    }

    [Fact]
    public void LevelDetailShowsTargetRewardsAndTheDeviceOffer()
    {
        BootToMenu();
        PlayerPrefs.SetInt("ModelLevelStar1", 1);
        GameLevelsPanel.Show();
        // Level 2's detail with level 1 won: its target, a level reward count of 200, the third
        // star's reward text, a VIP reward count of 2 and the push panel's offer.
        GameLevelsPanel.instance.newLevels[1].StartGame();
        DemoStartUI detail = Panel<DemoStartUI>("DemoStartPanel");
        Assert.Equal("坚持60秒", detail.targetText.text);
        Assert.Equal("×200", detail.rewardPos.GetChild(0).GetComponent<ItemPrefab>().countText.text);
        Assert.Equal("5钻石  ", detail.StarRewards[2].Find("RewardsInfo").GetComponent<Text>().text);
        Assert.Equal("×2", detail.vipRewardPos.GetChild(0).GetComponent<ItemPrefab>().countText.text);
        Assert.Equal("神光棒1", detail.pushPanel.PushDesText.text);
    }

    [Fact]
    public void LevelStartClosesTheDoorsShowsTheProgressThenLoadsTheLevelAndItsRunPanel()
    {
        BootToMenu();
        GameLevelsPanel.Show();
        GameLevelsPanel.instance.newLevels[0].StartGame();
        Panel<DemoStartUI>("DemoStartPanel").StartGame();
        LoadGameSceneUI loading = LoadGameSceneUI.instance;
        Transform door = loading.ForeDoorMoveAnis[0].transform;
        // After 0.7 seconds the first fore door has reached its tween's end, the progress view is
        // on and the map is already closed.
        StandIn.RunSeconds(0.7f);
        Assert.Equal(loading.ForeDoorMoveAnis[0].to, door.localPosition);
        Assert.True(loading.ProgressObj.activeSelf);
        Assert.Null(Panel("GameLevelsPanel"));
        RunUntil(() => Application.loadedLevelName == "level1");
        // The text is the slider value as a whole percent, cut down by the int cast (0.957 shows
        // 95%); by the time level1 is loaded the slider is at least OpenPercent.
        Assert.Equal((int)(loading.ProgressSlider.value * 100) + "%", loading.text.text);
        Assert.True(loading.ProgressSlider.value >= loading.OpenPercent);
        // The loading panel closes only after the scene is loaded, and the run panel is shown
        // then.
        RunUntil(() => Panel("LoadGameScenePanel") == null);
        Assert.NotNull(Panel("GameRunPanel"));
    }

    [Fact]
    public void PushOfferBuysItsRoleWithDiamonds()
    {
        BootToMenu();
        GameLevelsPanel.Show();
        GameLevelsPanel.instance.newLevels[0].StartGame();
        CommonPushPanel push = Panel<DemoStartUI>("DemoStartPanel").pushPanel;
        // Level 1's offer is role 101; buying it with exactly 200 diamonds leaves none.
        Assert.Equal("角色2", push.PushDesText.text);
        ItemManager.instance.AddItem(ItemID.Diamond, 200);
        push.OnPushBuyClick();
        Assert.Equal(1, ItemManager.instance.GetItem(101).Count);
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        // level 1's win offers the role's level-up while the role can still level up
        push.Init(1);
        Assert.Equal("热情女孩|一键升级", push.PushDesText.text + "|" + push.btnText.text);
        // Once role 100 is at its maximum level, the same Init(1) no longer offers its level-up.
        ItemManager.instance.SetLevel(100, RoleManager.instance.GetRoleMaxLevel());
        push.Init(1);
        Assert.NotEqual("热情女孩", push.PushDesText.text);
    }

    [Fact]
    public void FinishedLevelShowsStarsPaysRewardsOnceOffersTheDeviceByItsSkillAndGoesBackToTheMap()
    {
        BootToMenu();
        PlayerPrefs.SetInt("ModelLevelStar1", 1);
        // level 2's result offers the upgrade of the role's device once it is owned: its skill is previewed
        ItemManager.instance.AddItem(DeviceManager.instance.GetDeviceIdByRole(100), 1);
        EnterLevel(1);
        // The run is left to end in death; resurrecting lets it go on to the result panel, where
        // the laser control appears.
        RunUntil(() => Panel("GameResurrectPanel") != null);
        GameRessurectPanel.instance.OnResurrection();
        RunUntil(() => Panel("GameResultPanel") != null);
        RunUntil(() => Object.FindObjectOfType<UILaserCtr>() != null);
        Assert.NotNull(Object.FindObjectOfType<UILaserCtr>());
        // 2.5 seconds let the result's stars and rewards finish before they are read.
        StandIn.RunSeconds(2.5f);
        GameResultUI result = Panel<GameResultUI>("GameResultPanel");
        Assert.Equal("下一关", result.restartText.text);
        // Only the first of the three stars is lit.
        Assert.Equal(new[] { true, false, false }, result.stars.ConvertAll(s => s.gameObject.activeSelf));
        // 35 picked up in the run, the level's 200 and the first star's 200
        Assert.Equal(435, ItemManager.instance.GetItem(ItemID.Coin).Count);
        // Getting VIP1 after the result leaves the coins at 435, so the rewards are not paid
        // again.
        ItemManager.instance.AddItem(ItemID.Vip1, 1);
        Assert.Equal(435, ItemManager.instance.GetItem(ItemID.Coin).Count);
        // Closing goes back through the doors to the map, and the last level index then reads 3.
        result.OnClose();
        DoorClosed();
        Assert.NotNull(Panel<GameLevelsPanel>("GameLevelsPanel"));
        Assert.Equal(3, ModelLevelManager.instance.lastLevelIndex());
    }

    [Fact]
    public void ResurrectIsFreeOnceThenPaidAndClosingShowsTheFailedResult()
    {
        BootToMenu();
        PlayerPrefs.SetInt("ModelLevelStar1", 1);
        PlayerControl player = EnterLevel(1);
        RunUntil(() => Panel("GameResurrectPanel") != null);
        GameRessurectPanel panel = GameRessurectPanel.instance;
        // The first death offers a free resurrection, and using it leaves the player alive.
        Assert.Equal("免费复活", panel.btnText.text);
        panel.OnResurrection();
        Assert.False(player.character.healthy.isDie);
        RunUntil(() => Panel("GameResultPanel") != null);
        Panel<GameResultUI>("GameResultPanel").OnClose();
        DoorClosed();
        // On the second run of the same level the resurrection is no longer free; declining it
        // shows the result with the lost level's restart text rather than the won level's.
        EnterLevel(1);
        RunUntil(() => Panel("GameResurrectPanel") != null);
        panel = GameRessurectPanel.instance;
        Assert.Equal("复活", panel.btnText.text);
        panel.OnClose();
        GameResultUI result = Panel<GameResultUI>("GameResultPanel");
        Assert.Equal("再玩一局", result.restartText.text);
    }

    [Fact]
    public void KillLevelIsWonByTappingItsEnemies()
    {
        EnterKillLevel();
        // 52 seconds of tapping win the ninth level: the task text, a role model under RolePos and
        // a last level index of 10 follow.
        RunTapping(52f);
        GameResultUI result = Panel<GameResultUI>("GameResultPanel");
        Assert.Equal("下一关", result.restartText.text);
        Assert.Equal("击杀10个个敌人", result.TaskDescription.text);
        Assert.NotNull(result.RolePos.GetComponentInChildren<UIAnimatorControl>());
        Assert.Equal(10, ModelLevelManager.instance.lastLevelIndex());
    }

    [Fact]
    public void ThirdChallengeWinOpensTheChestWhoseRewardsComeOnce()
    {
        BootToMenu();
        // Two completions of challenge 1 are set, so the progress reads 2/3 and this run is the
        // third.
        ModelLevelManager.instance.SetSpeLvCompCount(1, 2);
        GameLevelsPanel.Show();
        GameLevelsPanel.instance.specialLevels[0].OnClick();
        Assert.Equal("2/3", Panel<ChallengePanel>("ChallengePanel").progressText.text);
        Panel<ChallengePanel>("ChallengePanel").OnStart();
        DoorClosed();
        RunTapping(52f);
        // The ten kills give ten souls and the run picks up 35 coins; eight more seconds let the
        // result's percent reach 100%.
        Assert.Equal(10, ItemManager.instance.GetItem(ItemID.SOUL).Count);
        Assert.Equal(35, ItemManager.instance.GetItem(ItemID.Coin).Count);
        StandIn.RunSeconds(8f);
        Assert.Equal("100%", Panel<ChallengeResultPanel>("ChallengeResultPanel").PercentLbl.text);
        Panel<ChallengeResultPanel>("ChallengeResultPanel").OnClickChest();
        ChallengeRewardPanel reward = Panel<ChallengeRewardPanel>("ChallengeRewardPanel");
        // The chest first shows the role reward; closing it grants role 101 and shows the item
        // rewards in the same panel, and closing that adds 20 diamonds.
        Assert.Equal("角色2", reward.ModelNameMd.text);
        reward.OnClose();
        Assert.Equal(1, ItemManager.instance.GetItem(101).Count);
        reward = Panel<ChallengeRewardPanel>("ChallengeRewardPanel");
        Assert.True(reward.ItemsObj.activeSelf);
        reward.OnClose();
        Assert.Equal(20, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        // After the chest the challenge's state is 1 and SpecialLvChCount is 2.
        Assert.Equal(1, ModelLevelManager.instance.GetSpeLvState(1));
        Assert.Equal(2, ModelLevelManager.instance.SpecialLvChCount);
    }

    [Fact]
    public void PauseShowsTheRunCountsDownToResumeAndCanLeaveForTheMenu()
    {
        EnterKillLevel();
        // Nine seconds of tapping give one kill; the pause panel shows kills, GameDataManager's
        // coins and distance.
        RunTapping(9f);
        GameRunUI.instance.OnPause();
        PauseUI pause = Panel<PauseUI>("GamePausePanel");
        Assert.Equal("1", pause.currentKill.text);
        Assert.Equal(GameDataManager.getVali(G_DataType.COIN).ToString(), pause.currentCoin.text);
        Assert.Equal("3", pause.currentDistance.text);
        // Upgrading the role opens its panel over the pause; continuing starts a three-second
        // count-down, after which the game is Running again.
        pause.OnUpgradeRole();
        Assert.NotNull(Panel<RoleUpgradePanel>("RoleUpgradePanel"));
        pause.ContinueGame();
        Assert.Equal("3", GameRunUI.instance.countDownText.text);
        StandIn.RunSeconds(3.1f);
        Assert.Equal(GameState.Running, Master.GameState);
        GameRunUI.instance.OnPause();
        // Leaving from the pause needs the notice's confirm; the doors then load the game scene
        // with the map open.
        pause.OnMenu();
        Panel<NoticeUI>("NoticeUI").OnConfirm();
        DoorClosed();
        Assert.Equal("game", Application.loadedLevelName);
        Assert.NotNull(Panel<GameLevelsPanel>("GameLevelsPanel"));
    }

    [Fact]
    public void ModuleAdaptersAnswerThroughTheirInterfaces()
    {
        BootToMenu();
        KillBeastPanel.Show(0);
        // One hit on the beast gives ten coins and shows a +10 text.
        KillBeastPanel.instance.OnHitBeast();
        Assert.Equal(10, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Contains(KillBeastPanel.instance.GetComponentsInChildren<Text>(), t => t.text == "+10");
        BillingStandIn.AnswerPaidForTests = true;
        // With billing paid, buying the armor gift places an armor model; ShowPars turns its
        // hidden weapon effect on within 0.3 seconds and off again within a further 3.2.
        UIManager.instance.ShowPanel("ArmorGiftPanel");
        EggGiftPanel gift = Panel<EggGiftPanel>("ArmorGiftPanel");
        gift.OnBuy();
        UIArmorModelController armor = gift.modelPos.GetComponentInChildren<UIArmorModelController>();
        armor.weaponPars[0].SetActive(false);
        armor.ShowPars();
        StandIn.RunSeconds(0.3f);
        Assert.True(armor.weaponPars[0].activeSelf);
        StandIn.RunSeconds(3.2f);
        Assert.False(armor.weaponPars[0].activeSelf);
        // OnShop opens the store panel.
        gift.OnShop();
        Assert.NotNull(Panel("StorePanel"));
    }
}
