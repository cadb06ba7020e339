/*
 * Show opens the panel at the given depth, stores the config on the static instance set in Awake,
 * and fills the texts from ModelLevelManager. OnStart refuses to start when no daily tries remain.
 * Otherwise it records the challenge id, the level type and the level id, stops the UI music,
 * hides this panel and the menu panels, and then calls GoToLevelModelScene. OnClose also hides the
 * run UI and loads the main menu, but only when called outside the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战关卡界面：挑战名、完成进度、今日剩余次数；开始挑战、预览奖励
/// </summary>
public class ChallengePanel : MonoBehaviour
{
    public const string Name = "ChallengePanel";
    private static ChallengePanel instance;

    public Text nameText;
    public Text progressText;
    public Text timesText;

    private SpecialLevelConfig cfg;

    void Awake()
    {
        instance = this;
    }

    public static void Show(SpecialLevelConfig cfg, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
        // cfg is stored after ShowPanel, and Refresh reads it. The instance must therefore exist
        // once the panel is shown.
        instance.cfg = cfg;
        instance.Refresh();
    }

    private void Refresh()
    {
        ModelLevelManager mgr = ModelLevelManager.instance;
        nameText.text = cfg.name;
        // For example, 2 completed out of a ChCount of 5 shows "2/5".
        progressText.text = mgr.GetSpeLvCompCount(cfg.ChId) + "/" + cfg.ChCount;
        timesText.text = mgr.SpecialLvChCount.ToString();
    }

    /// <summary>
    /// 开始挑战：进入挑战关卡
    /// </summary>
    public void OnStart()
    {
        MusicManager.instance.PlayBtnClick();
        // A count of zero or below shows an alert and changes nothing else.
        if (ModelLevelManager.instance.SpecialLvChCount <= 0)
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("今日挑战次数已用完"));
            return;
        }
        // These three values are all set before GoToLevelModelScene is called.
        LTUIInterface.instance.CurChallengeId = cfg.ChId;
        LTUIInterface.instance.CurLevelType = LevelType.考验挑战;
        ModelLevelManager.instance.CurLevelID = cfg.levelId;
        MusicManager.instance.StopUIMusic();
        UIManager.instance.HidePanel(Name, false);
        UIManager.instance.HidePanel("GameLevelsPanel", false);
        UIManager.instance.HidePanel("RolesPanel", false);
        UIManager.instance.HidePanel(GameRunUI.Name, false);
        LTUIInterface.instance.GoToLevelModelScene();
    }

    /// <summary>
    /// 关闭；在关卡里（挑战结算后）关闭则回主界面
    /// </summary>
    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
        // On the menu scene, closing only hides this panel.
        if (Application.loadedLevelName != LTUIInterface.MenuScene)
        {
            UIManager.instance.HidePanel(GameRunUI.Name, false);
            LoadGameSceneUI.Show(false, LoadSceneType.主界面加载游戏主界面);
        }
    }
}
