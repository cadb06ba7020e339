/*
 * Runs the in-game pause panel. Show opens it through UIManager, stores the entry type and
 * remaining health on the static instance, and refreshes it. RefreshPage fills the coin, health
 * and kill labels, rebuilds the idle role model under rolePos and tells the SDK the game paused.
 * ContinueGame hides the panel and starts the resume countdown. OnMenu asks for confirmation
 * through NoticeUI and, on yes, hides the game panels and loads the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour
{
    public const string Name = "GamePausePanel";//游戏暂停界面
    //最下面的两个文字相应的Text
    public Text currentCoin;
    public Text currentDistance;
    public Text currentKill;
    public Transform rolePos; //放置角色的位置
    private int health = 0;
    private GameObject player;
    public static PauseUI instance;
    private EnterPauseType enterType;

    //主角的动画控制策
    UIAnimatorControl playerAni;


    public static void Show (EnterPauseType _type, int remainHealth = 0)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.enterType = _type;
        instance.health = remainHealth;
        instance.RefreshPage();
    }


    void Awake ()
    {
        instance = this;
    }


    void RefreshPage ()
    {
        currentCoin.text = GameDataManager.getVali(G_DataType.COIN,false).ToString();

        int distance = (int)DynamicData.RunDistance;

        // A remainHealth of 0 falls back to the full blood value for the current role's level.
        if (health == 0)
        {
            int roleId = GameDataManager.getCurrentRoleId();
            health = RoleManager.instance.getRoleLevelAttr(roleId, ItemManager.instance.GetItem(roleId).Level).blood;
        }

        // The label named currentDistance displays the health value.
        currentDistance.text = health + "";

        currentKill.text = GameDataManager.getVali(G_DataType.HISTORY_KILL_COUNT,false).ToString();


        CreateRoleModel();
        SDKManager.instance.sdkInstance.OnGamePause();
    }

    void OnClose ()
    {
        ContinueGame();
    }

    public void ContinueGame ()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowPauseTimeCount();
        }
    }

    public void OnUpgrade ()
    {
    }

    void CreateRoleModel ()
    {
        int roleId = GameDataManager.getCurrentRoleId();
        // Removes the previous model so repeated pauses don't stack copies under rolePos.
        if (player != null)
        {
            Destroy(player);
        }

        player = UI_TransformExtension.AddChild(rolePos, RoleManager.instance.GetRoleModelWithWeapon(roleId), 1f);
        // Layer 5 is Unity's default UI layer.
        player.SetRecursivelyLayer(5);
        playerAni = player.AddComponent<UIAnimatorControl>();
        playerAni.PlayIdle(0);
    }

    public void OnMenu ()
    {
        NoticeUI.Show(
            "是否返回主界面？",
            OnMeneuConfirm, null, false,
            0);
    }

    private void OnMeneuConfirm (bool result)
    {
        // Only a true answer leaves the game; false keeps the pause panel open.
        if (result)
        {
            MusicManager.instance.PlayBtnClick();
            UIManager.instance.HidePanel(Name, false);
            UIManager.instance.HidePanel("GameRunPanel", false);
            UIManager.instance.HidePanel("BackMainPanel", false);

            UIDemo1SceneMgr.instance.Reset();

            LoadGameSceneUI.Show(false, LoadSceneType.主界面加载游戏主界面);
        }
    }

    void OnMenuLoaded ()
    {
        HowinLog.Log("PauseUI  :  OnMenuLoaded");
        UIManager.instance.ShowPanel(PanelNames.MainPanel);
    }

    public void OnUpgradeRole ()
    {
        MusicManager.instance.PlayBtnClick();
        RoleUpgradePanel.Show(GameDataManager.getCurrentRoleId());
    }
}
