/*
 * Drives the main menu screen. On Awake it becomes the static instance, subscribes to item-count
 * and mail-count events (removed again in OnDestroy) and schedules ad display half a second later.
 * Start resets the time scale, grants the VIP daily reward when allowed and shows each reward as a
 * delayed tip through a coroutine, and toggles the restore-purchase and redeem-code buttons on iOS
 * or in iOS test mode. OnEnable refreshes the sound icon, setup panel, more-games button, newbie
 * gift button and channel login buttons each time the screen is shown. The remaining public
 * methods are button handlers that play the click sound and hand off to UIManager panels or SDK
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LT.RedPoint;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class MainUI : MonoBehaviour {
    public GameObject moreGameBtn;
    public GameObject setupPanel;
    public Image musicSprite;
    /// <summary>
    /// Set in Awake; code elsewhere reaches the live main menu through this, so it refers to
    /// whichever MainUI woke most recently.
    /// </summary>
    public static MainUI instance;
    /// <summary>
    /// 打开主页面等到图片全部出来之后再显示页面 
    /// </summary>
    public GameObject DoorObj;
    /// <summary>
    /// Played in reverse by OpenDoor after DoorObj is activated.
    /// </summary>
    public SimpleTweenAni[] DoorAnis;

    //恢复购买的按钮
    public GameObject recoveryBtn;
    //输入兑换码的按钮
    public GameObject inputCodeBtn;

    void Awake () {
        instance = this;
        StepLoggerManager.Instance.SendStep(4);
        // Every listener added here is removed in OnDestroy; keep the two lists matched so a
        // destroyed MainUI is not called back.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnPetChangeListener);
        GameEventDispatcher.addListener("OnMailCountChangeEvent", OnMessageCountChange);
        // InitPage is looked up by name 0.5 s after Awake, so renaming InitPage silently stops
        // this call.
        this.Invoke("InitPage", 0.5f);
    }

    void OnDestroy () {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnPetChangeListener);
        GameEventDispatcher.removeListener("OnMailCountChangeEvent", OnMessageCountChange);
    }

    private void InitPage () {
        AldeniaManager.instance.aldeniaSDK.showInitAd();
        SDKManager.instance.sdkInstance.ShowAD();
    }

    public void OnMessageCountChange (object sender, GameEvent evt) {
        RefreshMessage();
    }

    /// <summary>
    /// Seconds waited before each daily reward tip in WaitTimes; with 3 rewards and 0.7 the last
    /// tip appears about 2.1 s after Start.
    /// </summary>
    public float WaitForDailyReward = 0.7f;
    /// <summary>
    /// Filled in Start only when the VIP reward is granted, and WaitTimes is started only in that
    /// same branch.
    /// </summary>
    List<Item> DailyRewards;

    void Start () {
        // Forces normal time speed on entering the menu, whatever value the previous screen left.
        Time.timeScale = 1;

        // The reward needs both that today's reward is still available and a VIP level of at least
        // 1; getDailyReward is called only then.
        if (VipManager.instance.isTodayCanGetDailyReward() && VipManager.instance.getVipLevel() >= 1) {
            DailyRewards = VipManager.instance.getDailyReward();
            UIManager.instance.showMyTips("已领取VIP每日奖励", true);
            StartCoroutine(WaitTimes());
        }
        // TestIOS lets non-iPhone builds take the iOS branch; both blocks below use the same test.
        if (Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS) {
            recoveryBtn.SetActive(true);
            IOSSDKManager.instance.ShowThirdAdView(1);
        }
        else {
            recoveryBtn.SetActive(false);
        }

        // Outside iOS the redeem-code button keeps whatever state the scene gave it; on iOS the
        // server parameter iscode, default 0, decides: 1 shows it, any other value hides it.
        if (Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS) {
            if (ServerData.GetIntParam("iscode", 0) == 1) {
                inputCodeBtn.SetActive(true);
            }
            else {
                inputCodeBtn.SetActive(false);
            }
            
        }
    }
    
        /// <summary>
        /// Waits before each tip, so rewards appear one after another rather than all at once.
        /// </summary>
        IEnumerator WaitTimes () {
        foreach (var item in DailyRewards) {
            //延迟获取奖励
            yield return new WaitForSeconds(WaitForDailyReward);
            UIManager.instance.showMyTips(item.name + "x" + item.Count, true);
        }
    }

    /// <summary>
    /// Shows the daily login panel when the stored time is from an earlier day or year, or whenever
    /// there is no internet; a stored UIDailyRewardIndex of 7 skips it entirely.
    /// </summary>
    void ShowDailyRewardPanel () {
        int index = PlayerUtils.GetInt("UIDailyRewardIndex", 0);
        if (index == 7) return;
        if (PaymentManager.instance.paymentSdk.isHaveInternet) {
            PaymentManager.instance.paymentSdk.InitOperator();
        }
        // With nothing stored, the default is DateTime.MinValue ticks, which parses to year 1,
        // earlier than now, so the panel shows on first run.
        string str = PlayerUtils.GetString("UILastDailyRewardTime", DateTime.MinValue.Ticks.ToString());
        DateTime oldTime = new DateTime(long.Parse(str));
        // Example: last time on day 40 of this year and today day 41 shows the panel; the same day
        // with internet does not.
        if (oldTime.DayOfYear < DateTime.Now.DayOfYear || oldTime.Year < DateTime.Now.Year || !PaymentManager.instance.paymentSdk.isHaveInternet) {
            UIManager.instance.ShowPanel("DailyLoginPanel");
        }
    }

    void OnEnable () {
        HowinLog.Log("channel is" + GameDataManager.getCurrentChannel());

        // sy_shengying is the sprite used while music is on and sy_shengying2 while off;
        // OnSoundButtonClick applies the same choice.
        ImageUtil.SetSprite(musicSprite, MusicManager.instance.IsMusicOn ? "sy_shengying" : "sy_shengying2");

        if (setupPanel != null) {
            setupPanel.SetActive(false);
        }

        // Without a payment SDK the more-games button is hidden instead of queried.
        if (PaymentManager.instance.paymentSdk != null) {
            moreGameBtn.SetActive(PaymentManager.instance.paymentSdk.haveMoreGame());
        }
        else {
            moreGameBtn.SetActive(false);
        }

        // The gift check is skipped while LoadingGameUI reports preloading.
        if (!LoadingGameUI.Is_Preload) {
            GiftsPushManager.instance.CheckIsShowGift(62);
        }

        CheckNewbieBtn();
        CheckLoginBtn();
    }

    public void OpenDoor () {
        DoorObj.SetActive(true);
        foreach (var ani in DoorAnis) {
            ani.PlayReverse();
        }
    }
    public void HideDoor () {
        DoorObj.SetActive(false);
    }

    void RefreshNewActivityBtn () {
    }

    public void HideqihuLoginBtn () {
    }

    void RefreshMessage () {
    }

    public void OnMessageClick () {
        MusicManager.instance.PlayBtnClick();
        AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
        HowinLog.Log("message has clicked");
    }

    public void Login () {
        SDKManager.instance.sdkInstance.Login();
    }

    public void OpenQBActivity () {
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "role");
    }

    IEnumerator ShowLogoFlash () {
        yield return null;
    }

    /// <summary>
    /// Acts only on the first entry of ServerData.initAddPages, matched by substring: VIP first,
    /// then PetGift, otherwise the string goes to the SDK as a game jump.
    /// </summary>
    void Check () {
        if (ServerData.initAddPages != null && ServerData.initAddPages.Count > 0) {
            string str = ServerData.initAddPages[0];
            if (str.Contains("VIP")) {
                Item vipCard = ItemManager.instance.GetItem(ItemID.VIP);
                if (vipCard.Count <= 0 || vipCard.Level < 3) {
                    VipManager vipManager = VipManager.instance;
                    int vipLevel = vipManager.getVipLevel();
                }
            }
            else if (str.Contains("PetGift")) {
                // The pet gift panel opens only when at least one of the four pet items is
                // missing.
                if (checkShouldShowPetGift()) {
                    UIManager.instance.ShowPanel(PanelNames.GifPanel);
                }
            }
            else {
                //不知道好像是跳转游戏活动之类的
                AldeniaManager.instance.aldeniaSDK.JumpIntoGameType(str);
            }
        }
    }

    /// <summary>
    /// Writes the normal game mode to both GameDataManager and LTUIInterface so both read the same
    /// mode, hides the main panel, then opens role selection and points the demo scene at the role.
    /// </summary>
    public void StartGame (UnityEngine.Object ob) {
        LTUIInterface.instance.isWidthModel = false;
        MusicManager.instance.TurnVolumeDown();
        SDKManager.instance.sdkInstance.ShowInitBanner(false);
        int defaultMode = (int)CommonModel.普通模式;
        GameDataManager.setVal(G_DataType.CUR_GAME_MODE, defaultMode);
        LTUIInterface.instance.gameModel = (GameModel)defaultMode;
        UIManager.instance.HidePanel(PanelNames.MainPanel);
        //显示角色选择页
        UIManager.instance.ShowPanel("DemoRolesPanel1");
        DemoSceneManager.instance.LookRole();
    }

    /// <summary>
    /// Same mode setup as StartGame, but with isWidthModel true and a random role panel instead of
    /// role selection.
    /// </summary>
    public void StartWidthModel () {
        MusicManager.instance.PlayBtnClick();
        LTUIInterface.instance.isWidthModel = true;
        MusicManager.instance.TurnVolumeDown();
        SDKManager.instance.sdkInstance.ShowInitBanner(false);
        int defaultMode = (int)CommonModel.普通模式;
        GameDataManager.setVal(G_DataType.CUR_GAME_MODE, defaultMode);
        LTUIInterface.instance.gameModel = (GameModel)defaultMode;
        UIManager.instance.HidePanel(PanelNames.MainPanel);
        LTUIInterface.instance.ShowRandomRolePanel(false);
    }

    /// <summary>
    /// Flushes page logs before asking the SDK to exit, so pending entries are sent first.
    /// </summary>
    public void OnClose () {
        MusicManager.instance.PlayBtnClick();
        LogPageManager.Instance.Flush();
        SDKManager.instance.sdkInstance.ExitGame();
    }

    public void ShowActivity () {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel(PanelNames.ActivityPanel, 0);
    }

    public void ShowVip () {
        AldeniaManager.instance.logSender.SendPageLog(false, "MainUI界面", "打开VIP界面按钮", "");
        MusicManager.instance.PlayBtnClick();
        VipShowPanel.Show("MainUI页面");
    }

    void RefreshPetGift () {
    }

    /// <summary>
    /// Checks the four item IDs starting at ItemID.ALBATROSS; e.g. if ALBATROSS+2 has Count 0 it
    /// returns true at i = 2. It returns false only when all four have a positive count.
    /// </summary>
    private bool checkShouldShowPetGift () {
        for (int i = 0; i < 4; i++) {
            if (ItemManager.instance.GetItem(ItemID.ALBATROSS + i).Count <= 0) {
                return true;
            }
        }

        return false;
    }

    public void OpenKefu () {
        MusicManager.instance.PlayBtnClick();
        KefuUI.Show(300);
    }

    /// <summary>
    /// Toggles the setup panel; does nothing when none is assigned.
    /// </summary>
    public void OnSetupButtonClick () {
        MusicManager.instance.PlayBtnClick();
        if (setupPanel != null) {
            if (setupPanel.activeSelf) {
                setupPanel.SetActive(false);
            }
            else {
                setupPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Flips both the MusicManager state and LTUIInterface.IsMute, then picks the icon from the
    /// music state.
    /// </summary>
    public void OnSoundButtonClick () {
        MusicManager.instance.PlayBtnClick();
        MusicManager.instance.Toogle();
        LTUIInterface.instance.IsMute = !LTUIInterface.instance.IsMute;
        ImageUtil.SetSprite(musicSprite, MusicManager.instance.IsMusicOn ? "sy_shengying" : "sy_shengying2");
    }

    public void OnHelpButtonClick () {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel(PanelNames.HelpPanel, 300);
    }

    public void OnAboutButtonClick () {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel(PanelNames.AboutPanel, 300);
    }

    public void OnMoreGameButtonClick () {
        MusicManager.instance.PlayBtnClick();
        PaymentManager.instance.paymentSdk.startMoreGame();
    }

    public void ShowKefu () {
        MusicManager.instance.PlayBtnClick();
        KefuUI.Show(0);
    }

    public void ShowInputCode () {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("InputCodePanel", 300);
    }

    public void GetNewActivity () {
        MusicManager.instance.PlayBtnClick();
        // A false result from the SDK means the page did not open, so a localized not-yet-open
        // notice is shown instead.
        bool isActivityEnable = AldeniaManager.instance.aldeniaSDK.showActivityPage(false);
        if (!isActivityEnable) {
            UIManager.instance.showAlertTip(LanguageManager.GetString("活动暂未开启，敬请期待！"));
        }
    }

    public void ShowDifficultChoice () {
    }

    public void OnPet () {
    }

    /// <summary>
    /// Logs the VIP level, then opens the VIP page through ShowVip, which also sends the page log.
    /// </summary>
    public void OnVIP () {
        MusicManager.instance.PlayBtnClick();
        VipManager vipManager = VipManager.instance;
        int vipLevel = vipManager.getVipLevel();
        HowinLog.Log(vipLevel);
        ShowVip();
    }

    public void OnPetChangeListener (object sender, GameEvent evt) {
        // The cast assumes only ItemCountChangeEvent instances arrive on this event name; only
        // items tagged pet lead on to RefreshPetGift.
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(e.itemId);
        if (item.tag == "pet") {
            RefreshPetGift();
        }
    }

    public void ShowQirPanel () {
        AldeniaManager.instance.logSender.SendPageLog(false, "封面页面", "打开七日礼包界面按钮", "");
        UIManager.instance.ShowPanel("DailyLoginPanel");
    }

    /// <summary>
    /// These ContextMenu entries let the upgrade panels be opened from the Inspector; each number
    /// is passed to its Show call as is.
    /// </summary>
    [ContextMenu("显示机甲升级")]
    public void ShowArmordUI () {
        ArmorUpgradePanel.Show(1100);
    }

    [ContextMenu("显示武器升级")]
    public void ShowWeaponUI () {
        WeaponUpgradePanel.Show(850);
    }

    [ContextMenu("显示人物升级")]
    public void ShowRoleUpgradeUI () {
        RoleUpgradePanel.Show(100);
    }

    //新手礼包
    public GameObject objNewbieGiftBtn;

    /// <summary>
    /// Mirrors LTUIInterface.UINewPlayerGifFirst; runs from OnEnable and again when LittleGiftPanel
    /// reports success.
    /// </summary>
    void CheckNewbieBtn () {
        if (LTUIInterface.instance.UINewPlayerGifFirst) {
            objNewbieGiftBtn.SetActive(true);
        }
        else {
            objNewbieGiftBtn.SetActive(false);
        }
    }

    public void OnClickNewbieGift () {
        AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "新手礼包按钮", "");
        // Opens the gift panel 500 above the current top panel so it draws over everything shown;
        // the button is rechecked only on a true result.
        LittleGiftPanel.Show(UIManager.instance.GetTopPanelZ() + 500, (result)=>{
            if (result) {
                CheckNewbieBtn();
            }
        }); 
    }

    //奇虎登录按钮
    public GameObject objQihooLoginBtn;
    //安智登录按钮
    public GameObject objAnZhiLoginBtn;

    /// <summary>
    /// Both buttons are hidden first, then at most one is shown: objQihooLoginBtn for
    /// GameChannel.QIHU_DAO or objAnZhiLoginBtn for GameChannel.ANZHI, and only while
    /// DataController.s_Is_LoginSuccess is false.
    /// </summary>
    public void CheckLoginBtn () {
        objQihooLoginBtn.SetActive(false);
        objAnZhiLoginBtn.SetActive(false);
        if (GameDataManager.getCurrentChannel() == GameChannel.QIHU_DAO && !DataController.s_Is_LoginSuccess) {
            objQihooLoginBtn.SetActive(true);
        }
        else if (GameDataManager.getCurrentChannel() == GameChannel.ANZHI && !DataController.s_Is_LoginSuccess) {
            objAnZhiLoginBtn.SetActive(true);
        }
    }

    public void OnClickLoginBtn () {
        SDKManager.instance.sdkInstance.Login();
    }
}
