/*
 * Persistent singleton bridging menus and gameplay. Awake survives scene loads and installs the
 * level and beast implementations, and PlayerPrefs-backed flags track first-time states. Scene
 * changes run through one LoadScene coroutine whose pending AsyncOperation is shared with
 * GetLevelLoadProgress and ActivateScene. Resurrection is either free or bought, and HUD calls are
 * forwarded to GameRunUI when it exists. Entering a level needs GoToLevelModelScene and then
 * ActivateScene.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 界面与游戏之间的桥：当前关卡与挑战、游戏模式、首次标记、场景切换（进关卡/回主场景）、复活、局内金币与分数（含加成）
/// </summary>
public class LTUIInterface : MonoBehaviour
{
    /// <summary>
    /// 主场景（菜单与3D展示）
    /// </summary>
    public const string MenuScene = "game";

    public static LTUIInterface instance;

    public LevelType CurLevelType = LevelType.GetPickup;
    /// <summary>
    /// 当前挑战id，-1 为普通关卡
    /// </summary>
    public int CurChallengeId = -1;
    public GameModel gameModel = GameModel.LevelModel;
    public bool isWidthModel;
    /// <summary>
    /// 主场景选角时镜头是否移动
    /// </summary>
    public bool isCameraMove;
    public MenuInf mInf = new MenuInf();

    private AsyncOperation sceneLoad;

    void Awake()
    {
        instance = this;
        // Keeping this object across loads preserves sceneLoad and the current level state across
        // the switch, along with the static implementations installed below.
        DontDestroyOnLoad(gameObject);
        ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();
        KillBeastPanel.BeastImpl = new BeastImp();
    }

    #region 首次标记与设置（存档）
    /// <summary>
    /// 开场CG已播放过（CG 的美术资源不在此处，视为已播放）
    /// </summary>
    public bool IsCgStartPlay
    {
        get { return PlayerPrefs.GetInt("IsCgStartPlay", 1) == 1; }
        set { PlayerPrefs.SetInt("IsCgStartPlay", value ? 1 : 0); }
    }

    /// <summary>
    /// 首充礼包：0 未领取
    /// </summary>
    public int IsFirstPlayerGif
    {
        get { return PlayerPrefs.GetInt("IsFirstPlayerGif", 0); }
        set { PlayerPrefs.SetInt("IsFirstPlayerGif", value); }
    }

    /// <summary>
    /// 首次复活（免费）：0 还没用过
    /// </summary>
    public int IsFirstResurrect
    {
        get { return PlayerPrefs.GetInt("IsFirstResurrect", 0); }
        set { PlayerPrefs.SetInt("IsFirstResurrect", value); }
    }

    /// <summary>
    /// 新手礼包还可购买
    /// </summary>
    public bool UINewPlayerGifFirst
    {
        // Defaults to 1: until it is set false, the starter pack counts as still buyable, which
        // GiftsPushManager checks.
        get { return PlayerPrefs.GetInt("UINewPlayerGifFirst", 1) == 1; }
        set { PlayerPrefs.SetInt("UINewPlayerGifFirst", value ? 1 : 0); }
    }

    public bool IsMute
    {
        get { return PlayerPrefs.GetInt("IsMute", 0) == 1; }
        set { PlayerPrefs.SetInt("IsMute", value ? 1 : 0); }
    }
    #endregion

    #region 场景切换
    /// <summary>
    /// 进入当前关卡：显示加载界面并加载关卡场景，等 ActivateScene 后切换
    /// </summary>
    public void GoToLevelModelScene()
    {
        LoadGameSceneUI.Show(true);
        // e.g. CurLevelID 3 loads "level3"; activation is held back, so the scene does not switch
        // until ActivateScene.
        StartCoroutine(LoadScene("level" + ModelLevelManager.instance.CurLevelID, false, null));
    }

    /// <summary>
    /// 回到主场景，加载完成后回调
    /// </summary>
    public void GotoMenuScene(CallBack_Void onLoaded)
    {
        // The menu scene is allowed to activate as soon as it is loaded.
        StartCoroutine(LoadScene(MenuScene, true, onLoaded));
    }

    private IEnumerator LoadScene(string sceneName, bool activate, CallBack_Void onLoaded)
    {
        AsyncOperation op = Application.LoadLevelAsync(sceneName);
        op.allowSceneActivation = activate;
        sceneLoad = op;
        // Loops until the load is done and activation is allowed; a held level load keeps waiting
        // here until ActivateScene sets the flag.
        while (!op.isDone || !op.allowSceneActivation)
        {
            yield return null;
        }
        if (onLoaded != null)
        {
            // The callback runs after the new scene is active, before the loading UI is hidden.
            onLoaded();
        }
        if (LoadGameSceneUI.instance != null && LoadGameSceneUI.instance.gameObject.activeSelf)
        {
            LoadGameSceneUI.Hide();
        }
        // Clearing it makes GetLevelLoadProgress report 0 and ActivateScene do nothing until the
        // next load.
        sceneLoad = null;
    }

    public float GetLevelLoadProgress()
    {
        // Unity's progress stays at about 0.9 while activation is held back.
        return sceneLoad == null ? 0f : sceneLoad.progress;
    }

    /// <summary>
    /// 加载界面的门关好后切换到关卡场景
    /// </summary>
    public void ActivateScene()
    {
        if (sceneLoad != null)
        {
            sceneLoad.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// 回到主场景后：显示角色页，从关卡回来（fromGame）再打开关卡列表
    /// </summary>
    public void ShowRandomRolePanel(bool fromGame)
    {
        RolesPanel.Show(GameDataManager.getCurrentRoleId());
        if (fromGame)
        {
            GameLevelsPanel.Show();
        }
    }
    #endregion

    #region 复活
    /// <summary>
    /// 复活：第一关或第一次复活免费，否则付复活的价格
    /// </summary>
    public void PayResurrect(PayPos pos)
    {
        // e.g. on level 1 every resurrection is free; on level 5 the first one is free and sets
        // the flag, and later ones must be bought.
        if (ModelLevelManager.instance.CurLevelID == 1 || IsFirstResurrect == 0)
        {
            // 第一关总是免费，不占用第一次免费复活
            if (ModelLevelManager.instance.CurLevelID != 1)
            {
                IsFirstResurrect = 1;
            }
            PlayerResurrection();
            return;
        }
        int priceId = ItemManager.instance.GetItem(ItemID.复活).price;
        // The purchase goes through PayTools with the price id stored on the resurrect item, and
        // OnResurrectPaid handles the result.
        PayTools.BuyItem((int)ItemID.复活, priceId, 1, pos, OnResurrectPaid);
    }

    private void OnResurrectPaid(bool result)
    {
        // A successful purchase must also leave a resurrect item to consume; if UseItem finds
        // none, the player stays dead.
        if (result && ItemManager.instance.UseItem((int)ItemID.复活, 1))
        {
            PlayerResurrection();
        }
    }

    /// <summary>
    /// 玩家在复活点复活，游戏继续
    /// </summary>
    public void PlayerResurrection()
    {
        UIManager.instance.HidePanel("GameResurrectPanel", false);
        PlayerControl player = PlayerControl.Instance;
        if (player != null)
        {
            // Clearing both death flags, refilling HP and moving to resurrectPosition put the
            // character back in play; the animation is passed the refilled HP.
            player.character.healthy.isDie = false;
            player.character.healthy.hp = player.character.healthy.maxHp;
            player.character.healthy.SetInvincible(3f);
            player.character.isDieByTrigger = false;
            player.trans.position = player.resurrectPosition;
            player.GetComponent<AnimatorControl>().playResurrection((int)player.character.healthy.hp);
        }
        // The game resumes even when no player exists.
        Master.GameState = GameState.Running;
    }
    #endregion

    #region 局内界面
    public void OnPlayerHurt(int hurt)
    {
        // Each HUD forwarder below does nothing when GameRunUI.instance is null.
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.OnPlayerHurt(hurt);
        }
    }

    public void ShowCollectCoinAni(int itemId)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowCollectCoinAni(itemId);
        }
    }

    public void HideSkillBtn()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.HideSkillBtn();
        }
    }

    public void ChangeTarget()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ChangeTarget();
        }
    }
    #endregion

    #region 分数与货币
    /// <summary>
    /// 本局分数（含角色、宠物、VIP加成）
    /// </summary>
    public int GetPlayerRunScoreWithAdd()
    {
        // e.g. RunScore 1000 with a final bonus fraction of 0.25 gives (int)(1000 × 1.25) = 1250;
        // any fractional part is dropped.
        float add = AdditionManager.instance.GetScorePercentAddition();
        // The VIP step receives the fraction by reference, so its result feeds the multiplier.
        AdditionManager.instance.AddVipScoreAddition(ref add, true);
        return (int)(DynamicData.RunScore * (1f + add));
    }

    /// <summary>
    /// 本局获得的货币（金币含加成；魂为本局击杀数）
    /// </summary>
    public int GetPlayerSingleRoundCurrencyWithAdd(ItemID itemId)
    {
        if (itemId == ItemID.金币)
        {
            float add = AdditionManager.instance.GetCoinPercentAddition();
            AdditionManager.instance.AddVipCoinAddition(ref add, true);
            // Coins use the run's COIN value times 1 plus the bonus fraction, truncated to int.
            return (int)(GameDataManager.getVali(G_DataType.COIN) * (1f + add));
        }
        if (itemId == ItemID.SOUL)
        {
            // Soul is the raw kill count with no bonus; any other item returns 0.
            return GameDataManager.getVali(G_DataType.KILL_NUM);
        }
        return 0;
    }

    public void SendGameOverLog(bool result)
    {
        ModelLevelUIController.ModelLevelImpl.SendGameOverLog(result);
    }
    #endregion

    public int GetSelectedRoleId()
    {
        return GameDataManager.getCurrentRoleId();
    }

    public int GetRoleMaxLevel()
    {
        return RoleManager.instance.GetRoleMaxLevel();
    }

    public int GetTopDepth()
    {
        return UIManager.instance.GetTopPanelZ();
    }

    /// <summary>
    /// 记录打开的页面（页面统计）
    /// </summary>
    public void UIOpenPageId(int pageId)
    {
        Debug.Log("UIOpenPageId " + pageId);
    }

    /// <summary>
    /// 主场景的角色表现
    /// </summary>
    public class MenuInf
    {
        /// <summary>
        /// 主场景里的角色打招呼
        /// </summary>
        public void playHumanHello(GameObject human)
        {
            if (human == null)
            {
                return;
            }
            UIAnimatorControl ani = human.GetComponent<UIAnimatorControl>();
            if (ani != null)
            {
                ani.PlaySelectNow(0);
            }
        }
    }
}
