/*
 * Tutorial driver whose IsTutorial comes from a PlayerPrefs flag read in Awake; every hint call
 * returns early once it is false. ShowTutorial pauses the game through Master.GameState and waits,
 * and InputCorrect resumes it only if a wait is pending. Text tips hide themselves through Invoke.
 * EndTutorial clears any wait, saves the done flag and hides both hints.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导：手势提示时暂停跑酷，等玩家做对操作再继续；文字提示；引导结束后记下不再引导
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    private const string TutorialDoneKey = "TutorialDone";

    /// <summary>
    /// 点击手势提示
    /// </summary>
    public GameObject tapHint;
    public Text tipText;

    private bool isWaitInput;

    /// <summary>
    /// 是否在新手引导中（引导没完成过）
    /// </summary>
    public bool IsTutorial;

    void Awake()
    {
        Instance = this;
        IsTutorial = PlayerPrefs.GetInt(TutorialDoneKey, 0) == 0;
        // tipText must be assigned, since its gameObject is read directly; tapHint may be left
        // empty.
        SetActive(tapHint, false);
        SetActive(tipText.gameObject, false);
    }

    private static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// 暂停跑酷，在 target 处提示玩家做 gesture
    /// </summary>
    public void ShowTutorial(Gesture gesture, GameObject target)
    {
        if (!IsTutorial)
        {
            return;
        }
        isWaitInput = true;
        Master.GameState = GameState.Pause;
        // The tap hint shows only for the tap gesture; other gestures pause the game with no hand
        // shown.
        SetActive(tapHint, gesture == Gesture.点击);
        if (tapHint != null && target != null)
        {
            tapHint.transform.position = target.transform.position;
        }
    }

    /// <summary>
    /// 玩家做对了操作：收起提示，继续跑酷
    /// </summary>
    public void InputCorrect()
    {
        if (!isWaitInput)
        {
            return;
        }
        isWaitInput = false;
        SetActive(tapHint, false);
        Master.GameState = GameState.Running;
    }

    /// <summary>
    /// 显示文字提示 showTime 秒
    /// </summary>
    public void ShowTutorialTip(string text, float showTime)
    {
        if (!IsTutorial)
        {
            return;
        }
        tipText.text = LanguageManager.GetString(text);
        SetActive(tipText.gameObject, true);
        // Cancelling first makes a new tip restart the timer, so an earlier tip's timer cannot
        // hide it early.
        CancelInvoke("HideTip");
        Invoke("HideTip", showTime);
    }

    void HideTip()
    {
        SetActive(tipText.gameObject, false);
    }

    /// <summary>
    /// 引导结束：记下已完成
    /// </summary>
    public void EndTutorial()
    {
        if (isWaitInput)
        {
            InputCorrect();
        }
        IsTutorial = false;
        PlayerPrefs.SetInt(TutorialDoneKey, 1);
        PlayerPrefs.Save();
        SetActive(tapHint, false);
        HideTip();
    }
}
