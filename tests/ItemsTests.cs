using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Gift packs, 7-day login, lottery, notice and pay dialogs, free video, restore, shop.
/// </summary>
public class ItemsTests : EngineTest
{
    /// <summary>
    /// Counts are compared as absolute values, so every assertion relies on the item counts that
    /// BootToMenu leaves.
    /// </summary>
    private static int Count(int itemId)
    {
        return ItemManager.instance.GetItem(itemId).Count;
    }

    /// <summary>
    /// Texts of the active UI objects (panels and alert tips).
    /// </summary>
    private static string Texts()
    {
        // Texts are joined with '|' so a Contains check can match any single text. Inactive
        // objects are left out, so a closed panel or a hidden tip never matches.
        return string.Join("|", StandIn.AllLiveObjects().Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null)
            .Select(g => g.GetComponent<Text>().text));
    }

    /// <summary>
    /// The sum of the cards' counts (the pool holds only coins, diamonds and revives).
    /// </summary>
    private static int Won(LotteryResultPanel result, int cards)
    {
        ItemPrefab[] shown = result.rewardContainer.GetComponentsInChildren<ItemPrefab>();
        // The card count is asserted first, so a missing card fails here instead of quietly giving
        // a smaller sum.
        Assert.Equal(cards, shown.Length);
        // Each card shows "×N". The sign is stripped before parsing, and any other character in
        // the text makes int.Parse throw.
        return shown.Sum(c => int.Parse(c.countText.text.TrimStart('×')));
    }

    [Fact]
    public void GiftPacksGrantNothingUnpaidAndTheirContentsWhenPaid()
    {
        BootToMenu();
        // All three packs are opened before any purchase, so the unpaid round runs with every
        // panel up.
        chongwulibao.Show(500);
        jueselibao.Show(500);
        LittleGiftPanel.Show(500);
        Assert.Contains("20元", Texts());
        Assert.Contains("6元", Texts());
        Panel("chongwulibao1").GetComponent<chongwulibao>().OnBuy();
        Panel("jueselibao").GetComponent<jueselibao>().OnBuy();
        Panel("LittleGiftPanel").GetComponent<LittleGiftPanel>().OnBuy();
        // Half a second is run before the counts are read, because purchase results are only
        // checked after frames have passed.
        StandIn.RunSeconds(0.5f);
        Assert.Equal(0, Count(31) + Count(101) + Count(306) + Count(1) + Count(2));
        // An unpaid purchase grants nothing and also leaves its panel open.
        Assert.NotNull(Panel("chongwulibao1"));

        BillingStandIn.AnswerPaidForTests = true;
        Panel("chongwulibao1").GetComponent<chongwulibao>().OnBuy();
        Panel("jueselibao").GetComponent<jueselibao>().OnBuy();
        Panel("LittleGiftPanel").GetComponent<LittleGiftPanel>().OnBuy();
        StandIn.RunSeconds(0.5f);
        // Each pack's contents must land exactly once. A double grant would show as 2 here.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 31, 32, 33 }.Select(Count));
        Assert.All(Enumerable.Range(100, 6), id => Assert.Equal(1, Count(id)));
        Assert.Equal(new[] { 1, 20, 3888 }, new[] { 306, 1, 2 }.Select(Count));
        Assert.False(LTUIInterface.instance.UINewPlayerGifFirst);
        // A paid pack closes its own panel. The ?? chain makes any surviving panel fail the Null
        // check.
        Assert.Null(Panel("chongwulibao1") ?? Panel("jueselibao") ?? Panel("LittleGiftPanel"));
        // Reopened after everything is owned, buying again shows an alert instead of granting.
        chongwulibao.Show(500);
        Panel("chongwulibao1").GetComponent<chongwulibao>().OnBuy();
        StandIn.RunSeconds(0.2f);
        Assert.Contains("宠物已全部解锁", Texts());
    }

    [Fact]
    public void DailyLoginGivesOneRewardPerCalendarDay()
    {
        BootToMenu();
        // MainPanel is found by its full hierarchy path, so renaming any object on that path
        // breaks the lookup.
        GameObject.Find("UIManager/UIRoot/MainPanel(Clone)").GetComponent<MainUI>().ShowQirPanel();
        DailyLoginPanel panel = Panel(DailyLoginPanel.Name).GetComponent<DailyLoginPanel>();
        Assert.Equal("签 到", panel.BtnName.text);
        panel.OnGetRewardClick();
        StandIn.RunSeconds(0.5f);
        Assert.Equal(20, Count(1));
        Assert.Contains("恭喜你获得20个钻石", Texts());
        Assert.Equal("已签到", panel.BtnName.text);
        Assert.Equal("明天可领取第2天的奖励", panel.TipsLbl.text);
        // A second claim on the same day leaves the count at 20 and only raises an alert.
        panel.OnGetRewardClick();
        StandIn.RunSeconds(0.5f);
        Assert.Equal(20, Count(1));
        Assert.Contains("今日奖励已领取", Texts());

        // the next day (saved date moved back): day 2's reward, then the panel shows two days taken
        PlayerUtils.Save("UILastDailyRewardTime", DateTime.Now.AddDays(-1).Ticks.ToString());
        // The panel is closed and shown again so that it acts on the moved date before the claim.
        panel.OnClose();
        UIManager.instance.ShowPanel(DailyLoginPanel.Name);
        panel.OnGetRewardClick();
        // No frames are run here, so day 2's grant must be immediate.
        Assert.Equal(2000, Count(2));
        // The index counts claimed days: it is 2 after two claims.
        Assert.Equal(2, PlayerUtils.GetInt("UIDailyRewardIndex", 0));
        // rewardItems is zero-based: [1] is day 2, marked as taken, and [2] is day 3, not yet
        // taken.
        Assert.True(panel.rewardItems[1].HasGetObj.activeSelf && !panel.rewardItems[2].HasGetObj.activeSelf);
    }

    [Fact]
    public void LotterySpendsDiamondsAndAddsEveryCard()
    {
        BootToMenu();
        // The 200 added cover one normal draw (20) and then a ten-card draw (180).
        ItemManager.instance.AddItem(ItemID.Diamond, 200);
        UIManager.instance.ShowPanel(LotteryPanel.Name, 0);
        Panel(LotteryPanel.Name).GetComponent<LotteryPanel>().OnNormalLottery();
        LotteryResultPanel result = Panel(LotteryResultPanel.Name).GetComponent<LotteryResultPanel>();
        StandIn.RunSeconds(1f);
        Assert.Equal(1, Count(1160));
        // The pool's three items sum to 200, minus 20 for the draw, plus the card. For example, a
        // card of 50 gives 230.
        Assert.Equal(200 - 20 + Won(result, 1), Count(1) + Count(2) + Count(4));

        // The sum is taken after the first draw's card has landed, so the ten-card draw is
        // measured on its own.
        int before = Count(1) + Count(2) + Count(4);
        result.OnSuper();
        // OnSuper brings up a fresh result panel, so the component is fetched again.
        result = Panel(LotteryResultPanel.Name).GetComponent<LotteryResultPanel>();
        // A normal draw while the ten cards are still being revealed is refused with the wait
        // alert.
        result.OnNormal();
        Assert.Contains("正在探索中，请稍后。", Texts());
        // Three seconds let all ten cards show before Won counts them.
        StandIn.RunSeconds(3f);
        Assert.Equal(before - 180 + Won(result, 10), Count(1) + Count(2) + Count(4));
    }

    [Fact]
    public void NoticeDialogOpensWithItsPriceAndAnswersOnce()
    {
        BootToMenu();
        List<bool> answers = new List<bool>();
        NoticeUI.Show("是否返回主界面？", answers.Add, PayTools.FindConfig(68), false, 0);
        NoticeUI notice = NoticeUI.instance;
        // The scale starts at zero and is one after half a second, which shows the open animation
        // ran.
        Assert.Equal(Vector3.zero, notice.OpenAnis[0].transform.localScale);
        StandIn.RunSeconds(0.5f);
        Assert.Equal("是否返回主界面？|购买|20", string.Join("|", notice.labMessage.text, notice.btnText.text, notice.priceItem.priceText.text));
        Assert.Equal(Vector3.one, notice.OpenAnis[0].transform.localScale);
        notice.Close();
        StandIn.RunSeconds(1f);
        // Close answers false exactly once.
        Assert.Equal(new[] { false }, answers);
        Assert.Null(Panel("NoticeUI"));

        NoticeUI.Show("是否返回主界面？", answers.Add, null, false, 0);
        // Without a pay config, the button shows the plain confirm text and the price is hidden.
        Assert.Equal("确定", notice.btnText.text);
        Assert.False(notice.priceItem.gameObject.activeSelf);
        notice.OnConfirm();
        StandIn.RunSeconds(1f);
        // OnConfirm answers true.
        Assert.Equal(new[] { false, true }, answers);

        // on iOS the free-coin offer's video button is for that notice only
        TestIOS.instance.isTestIOS = true;
        NoticeUI.Show("金币不足", "确定", answers.Add, null, false, 0, (int)ItemID.Coin);
        Assert.True(notice.getFreeItemBtn.gameObject.activeSelf);
        notice.OnConfirm();
        // notice is still the same instance, so any state left over from the coin notice would
        // show here.
        NoticeUI.Show("是否返回主界面？", answers.Add, null, false, 0);
        Assert.False(notice.getFreeItemBtn.gameObject.activeSelf);
    }

    [Fact]
    public void IosStoreFreeVideoFailsAndASecondRestoreIsRefused()
    {
        BootToMenu();
        // The iOS flag is set before Show so that the iOS store panel is built.
        TestIOS.instance.isTestIOS = true;
        StoreUI.Show();
        GameObject store = Panel("StorePanel_ios");
        PlayFreeVideoButton video = store.GetComponentInChildren<PlayFreeVideoButton>();
        // closed and opened again, the store shows the iOS video button that was off
        StoreUI.instance.OnClose();
        StandIn.RunSeconds(0.1f);
        // The button is hidden by hand to check that Show turns it back on.
        video.gameObject.SetActive(false);
        StoreUI.Show();
        Assert.True(video.gameObject.activeInHierarchy);
        video.OnClickPlayVideo(-9);
        StandIn.RunSeconds(0.2f);
        Assert.Contains("视频未加载完毕或播放失败!", Texts());

        // With this key already set, a second restore is refused with an alert.
        PlayerPrefs.SetInt("Restore_Transcation", 1);
        store.GetComponent<RecoverPlayerData>().OnClickToRecoverPlayerData();
        StandIn.RunSeconds(0.2f);
        Assert.Contains("已经恢复过应用内购买，请勿重复恢复！", Texts());
    }

    [Fact]
    public void ShortOfDiamondsTheConfirmDialogLeadsToTheShop()
    {
        BootToMenu();
        // With no diamonds, BuyItem opens the confirm dialog instead of buying.
        PayTools.BuyItem(4, 30, 1, PayPos.shangdian);
        PayConfirmDialog dialog = Panel("PayConfirmDialog").GetComponent<PayConfirmDialog>();
        Assert.Equal("钻石不足，是否立即购买?", dialog.labMessage.text);
        dialog.OnClose();
        // Closing the dialog opens no store.
        Assert.Null(Panel("PayConfirmDialog") ?? Panel("StorePanel"));
        PayTools.BuyItem(4, 30, 1, PayPos.shangdian);
        dialog.OnConfirm();
        Assert.Null(Panel("PayConfirmDialog"));
        Assert.NotNull(Panel("StorePanel"));
        // Confirming only leads to the shop; item 4 is still not granted.
        Assert.Equal(0, Count(4));
    }

    [Fact]
    public void ShopListsItsPacksAndSellsOnlyWhenPaid()
    {
        BootToMenu();
        StoreUI.Show();
        StoreUI store = StoreUI.instance;
        // storeItems keeps the config order: index 0 is the first coin pack and index 7 is the
        // super pack.
        Assert.Equal("2元|10000金币", store.storeItems[0].priceText.text + "|" + store.storeItems[0].contentTex.text);
        Assert.Equal("30元|超级特权礼包", store.storeItems[7].priceText.text + "|" + store.storeItems[7].contentTex.text);
        Assert.True(store.objRightBtn.activeSelf && !store.getFreeDiamondBtn.activeSelf);
        store.storeItems[0].OnClick();
        store.storeItems[7].OnClick();
        // Unpaid clicks grant nothing from either pack.
        Assert.Equal(0, Count(2) + Count(1021));

        BillingStandIn.AnswerPaidForTests = true;
        store.storeItems[0].OnClick();
        store.storeItems[7].OnClick();
        Assert.Equal(new[] { 10000, 1, 300 }, new[] { 2, 1021, 1 }.Select(Count));
        // Once bought, the super pack is hidden, and it stays hidden after the store is reopened.
        Assert.False(store.storeItems[7].gameObject.activeSelf);
        // Buying prop 6 spends 10 of item 1 (300 down to 290) for 4 of item 4.
        store.storeItems[6].OnPropClick();
        Assert.Equal(new[] { 4, 290 }, new[] { 4, 1 }.Select(Count));
        // the items page with their content: a short drag snaps back, one past the middle turns the page
        Transform item = store.storeItems[3].transform;
        float firstPage = item.position.x;
        // A drag of -100 is short of the middle and snaps back. A drag of -400 turns the page by
        // rightPosX - leftPosX.
        Program.Drag("UIManager/UIRoot/StorePanel(Clone)/contentPos/storeItems3", -100, 0);
        StandIn.RunSeconds(0.5f);
        Assert.Equal(firstPage, item.position.x);
        Program.Drag("UIManager/UIRoot/StorePanel(Clone)/contentPos/storeItems3", -400, 0);
        StandIn.RunSeconds(0.5f);
        // Precision 3 allows for float drift in the page position.
        Assert.Equal(firstPage + store.rightPosX - store.leftPosX, item.position.x, 3);

        store.OnClose();
        StandIn.RunSeconds(0.5f);
        StoreUI.Show();
        Assert.False(store.storeItems[7].gameObject.activeSelf);
    }
}
