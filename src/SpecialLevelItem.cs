/*
 * On click, plays the button sound and opens the challenge panel for ChId, 200 above the current
 * top panel.
 */
using UnityEngine;

/// <summary>
/// 关卡地图上的挑战关卡入口（奖励未领取时显示）
/// </summary>
public class SpecialLevelItem : MonoBehaviour
{
    public int ChId;

    public void OnClick()
    {
        MusicManager.instance.PlayBtnClick();
        ChallengePanel.Show(ModelLevelManager.instance.GetSpecialMessage(ChId), UIManager.instance.GetTopPanelZ() + 200);
    }
}
