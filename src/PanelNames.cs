/// <summary>
/// Holds the string keys passed to UIManager.ShowPanel and HidePanel, so screens are opened by name
/// without repeating literals; each value must match the panel name UIManager knows.
/// </summary>
public class PanelNames
{
    public const string MainPanel = "MainPanel";//主界面
    public const string ShopPanel = "ShopPanel";//商店界面
    public const string UpgradeMaxPanel = "UpgradeMaxPanel";//角色升级界面
    /// <summary>
    /// The value carries a Panel suffix that the constant name lacks; PauseUI hides this panel with
    /// the literal GameRunPanel.
    /// </summary>
    public const string GameRun = "GameRunPanel";//游戏跑步界面
    /// <summary>
    /// PauseUI.Name repeats this same string.
    /// </summary>
    public const string GamePause = "GamePausePanel";//游戏暂停界面
    /// <summary>
    /// The constant says Resurrection while the value says ResurrectPanel.
    /// </summary>
    public const string Resurrection = "ResurrectPanel";//复活界面
    public const string GameOver = "GameOverPanel";//游戏结束界面
    public const string UnlockRole = "UnlockRolePanel";//解锁角色页面
    public const string AboutPanel = "AboutPanel";//关于界面
    public const string HelpPanel = "HelpPanel";//游戏帮助界面
    public const string LoadGameScene = "LoadGameScenePanel";//游戏加载界面
    public const string ChargePanel = "ChargePanel";//充值界面
    public const string ExitGame = "ExitGamePanel";//游戏退出界面
    public const string TutorialPanel = "TutorialPanel";//新手引导界面
    public const string SevenDayReward = "SevenDayReward";//七日大礼界面
    public const string BackMainPanel = "BackMainPanel";//返回到大厅界面
    public const string UseGamePropsPanel = "UseGamePropsPanel";//在游戏中使用道具界面
    public const string StorePanel = "StorePanel";//特卖商店界面
    public const string RankPanel = "RankPanel";//游戏排行榜界面
    public const string NoNetworkAlertView = "NoNetworkAlertView";//网络连接提示界面
    public const string ExchangePanel = "ExchangePanel";//积分兑换物品界面
    public const string ActivityPanel = "ActivityPanel";//活动界面
    public const string LotteryPanel = "LotteryPanel";//抽奖界面
    public const string InputCodeView = "InputCodeView";//输入兑换码界面
    public const string PopAdPanel = "PopAdPanel";//强弹活动界面
    public const string GifPanel = "GifPanel";//领取宠物蛋界面
    public const string SkipCGPanel = "SkipCGPanel";//跳过CG界面
    public const string UpdateNicknamePanel = "UpdateNicknamePanel";//玩家改名接口
    /// <summary>
    /// These two values also end in Panel, unlike their constant names.
    /// </summary>
    public const string BuyDiamondTipOnResurrection6 = "BuyDiamondTipOnResurrection6Panel";
    public const string BuyDiamondTipOnResurrection12 = "BuyDiamondTipOnResurrection12Panel";
    public const string ToyExchangePanel = "ToyExchangePanel";
    public const string RideChoosePanel = "RideChoosePanel";//选车页面
    public const string LoadingAllPetAssetPanel = "LoadingAllPetAssetPanel";
}
