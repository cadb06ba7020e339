/*
 * Drives the in-run HUD through the singleton set in Awake. Show resets the overlays, and Update
 * redraws coins and the level target every frame. OnPause moves Running to Pause, and
 * ShowPauseTimeCount later counts down before setting Running again. The skill handler fires a
 * pet-skill event, and Pop gives the target text and coin icon a short scale bounce.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 跑酷中的界面：金币、关卡目标、技能按钮、受伤闪屏、暂停与暂停后的倒计时
/// </summary>
public class GameRunUI : MonoBehaviour
{
    public const string Name = "GameRunPanel";
    public static GameRunUI instance;

    public Text coinText;
    public Text targetText;
    /// <summary>
    /// 暂停结束的倒计时
    /// </summary>
    public Text countDownText;
    public Transform coinIcon;
    public GameObject skillBtn;
    public GameObject hurtMask;
    public int pauseCountDown = 3;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, 0);
        // Show dereferences instance, so the panel's Awake must already have run when ShowPanel
        // returns.
        instance.countDownText.gameObject.SetActive(false);
        instance.hurtMask.SetActive(false);
        instance.skillBtn.SetActive(true);
        instance.RefreshTarget();
    }

    void Update()
    {
        // Raw run coin count, without the bonus that LTUIInterface applies.
        coinText.text = GameDataManager.getVali(G_DataType.COIN).ToString();
        RefreshTarget();
    }

    /// <summary>
    /// 关卡目标：当前数/目标数
    /// </summary>
    private void RefreshTarget()
    {
        LevelModelManager level = LevelModelManager.Instance;
        if (level != null)
        {
            // Both values are truncated to int, e.g. showNum 7.8 and targetNum 20 give "7/20";
            // with no LevelModelManager the text is left unchanged.
            targetText.text = (int)level.showNum + "/" + (int)level.targetNum;
        }
    }

    public void OnPause()
    {
        if (Master.GameState != GameState.Running || !Master.canPause)
        {
            return;
        }
        MusicManager.instance.PlayBtnClick();
        Master.GameState = GameState.Pause;
        PauseUI.Show(EnterPauseType.PauseButton);
    }

    /// <summary>
    /// 从暂停返回：倒计时后继续游戏
    /// </summary>
    public void ShowPauseTimeCount()
    {
        // Stopping by name first makes a repeated call restart the countdown; the string overload
        // is needed so StopCoroutine can find it.
        StopCoroutine("PauseTimeCount");
        StartCoroutine("PauseTimeCount");
    }

    IEnumerator PauseTimeCount()
    {
        countDownText.gameObject.SetActive(true);
        // With pauseCountDown 3 this shows 3, 2, 1 one second apart, then resumes; 0 or less
        // resumes at once.
        for (int i = pauseCountDown; i > 0; i--)
        {
            countDownText.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
        countDownText.gameObject.SetActive(false);
        Master.GameState = GameState.Running;
    }

    /// <summary>
    /// 技能按钮：船上的宠物放宠物界面里选中的技能（没打开过宠物界面为第一个）
    /// </summary>
    public void OnSkill()
    {
        int petId = PetManager.SharedPetManager().m_OnBoatPetId;
        if (petId == -1 || Master.GameState != GameState.Running)
        {
            return;
        }
        // 进关卡时宠物界面已销毁，它选中的技能序号仍可读
        int skillIndex = (object)PetChooseUI.instance == null ? 0 : PetChooseUI.instance.getCurSkillIndex();
        PetSkill skill = PetManager.SharedPetManager().GetPetSkills(petId)[skillIndex];
        GameEventDispatcher.dispatcherEvent(this, new UsePetSkillEvent(skill.m_SkillType, skill.m_Duration));
    }

    public void HideSkillBtn()
    {
        skillBtn.SetActive(false);
    }

    /// <summary>
    /// 关卡目标变了（如进入守护）：刷新并提示
    /// </summary>
    public void ChangeTarget()
    {
        RefreshTarget();
        showLevelTargetAni();
    }

    public void showLevelTargetAni()
    {
        Pop(targetText.transform);
    }

    public void OnPlayerHurt(int hurt)
    {
        hurtMask.SetActive(true);
        // Cancelling first makes each hit restart the 0.3 s timer, so rapid hits keep the mask on.
        CancelInvoke("HideHurt");
        Invoke("HideHurt", 0.3f);
    }

    void HideHurt()
    {
        hurtMask.SetActive(false);
    }

    public void ShowCollectCoinAni(int itemId)
    {
        Pop(coinIcon);
    }

    private void Pop(Transform t)
    {
        // Killing running tweens keeps overlapping pops from fighting over the scale.
        t.DOKill();
        t.localScale = Vector3.one * 1.3f;
        t.DOScale(Vector3.one, 0.3f);
    }
}
