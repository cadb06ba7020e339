/*
 * Fills a level-start panel from the current level's show message each time the panel is enabled.
 * It shows the title, the target text and icon, the level rewards, the reward text and check marks
 * for each star tier, the VIP rewards, and either a push panel or the information block. OnEnable
 * fetches the show message and the push message before RefreshPage reads them, so RefreshPage
 * relies on that order. The button handlers start the level scene, open the VIP panel or close
 * this panel.
 */
using ServerModels;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DemoStartUI : MonoBehaviour
{
    public const string Name = "DemoStartPanel";
    private ModelLevelShowMessage showMessage;
    public Text nameText;
    private PushMessage pushMessage;
    public CommonPushPanel pushPanel;
    public GameObject itemPrefab;
    public GameObject vipItemPrefab;
    public Text targetText;
    public List<Image> stars;
    public List<Image> duigou;
    public Transform rewardPos;
    public Transform vipRewardPos;
    public GameObject Information;
    public float xDis = 30;
    public List<RectTransform> StarRewards;
    public Image TypeIcon;
    public Image TargetIcon;
    private void OnEnable()
    {
        showMessage = ModelLevelManager.instance.getLevelShowMessage();
        // The push lookup is keyed by the show message's id, so the show message must be fetched
        // first.
        pushMessage = UIPushManager.instance.GetPushMessage(showMessage.id, 0);
        RefreshPage();
    }
    private void Awake()
    {
        // The listener lives from Awake to OnDestroy, not just while enabled, so the handler has
        // to check whether the panel is active.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemUnlockEvent);
    }
    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemUnlockEvent);
    }

    public void OnItemUnlockEvent(object sender, GameEvent evt)
    {
        if (gameObject == null || !gameObject.activeSelf) return;
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
    }
    public void RefreshPage()
    {
        nameText.text = ModelLevelManager.instance.GetTypeNmae(showMessage.levelType) + "·" + showMessage.levelName;
        string target = showMessage.target;
        // Only the text before the first 'x' and after the last 'x' is kept, with the last star
        // target placed between them; e.g. "Score x points" with starTargets [10,20,30] becomes
        // "Score 30 points".
        if (target.Contains("x"))
        {
            string[] parts = target.Split('x');
            targetText.text = "";
            targetText.text = parts[0] + showMessage.starTargets[showMessage.starTargets.Length - 1] + parts[parts.Length - 1];
        }
        else targetText.text = target;
        ImageUtil.SetSprite(TargetIcon, showMessage.iconSprite);
        //关卡奖励
        UI_TransformExtension.DeleteAllChild(rewardPos);
        for (int i = 0; i < showMessage.probablyRewardSpriteName.Count; i++)
        {
            GameObject rewardItem = UI_TransformExtension.AddChild(rewardPos, itemPrefab, 1f);
            rewardItem.GetComponent<ItemPrefab>().Init(showMessage.levelRewards[i]);
        }
        //关卡完成V奖励
        for (int i = 0; i < stars.Count; i++)
        {
            // Builds one text line per star tier; e.g. items (2, "Gold") and (1, "Gem") give
            // "2Gold  1Gem  ".
            string StarReward = string.Empty;
            foreach (var item in showMessage.Star_Reward[i])
            {
                StarReward += (item.Count + item.name + "  ");
            }
            StarRewards[i].Find("RewardsInfo").GetComponent<Text>().text = StarReward;
            // The first starNumber tiers show a star and a check mark; e.g. starNumber 2 with
            // three stars lights indices 0 and 1.
            if (i < showMessage.starNumber)
            {
                stars[i].gameObject.SetActive(true);
                duigou[i].gameObject.SetActive(true);
            }
            else
            {
                stars[i].gameObject.SetActive(false);
                duigou[i].gameObject.SetActive(false);
            }
        }
        //VIP奖励
        UI_TransformExtension.DeleteAllChild(vipRewardPos);
        for (int i = 0; i < showMessage.vipReward.Count; i++)
        {
            GameObject rewardItem = UI_TransformExtension.AddChild(vipRewardPos, vipItemPrefab, 1f);
            // VIP items are placed by hand along x; with the default xDis of 30, the third item
            // sits at x = 60.
            rewardItem.transform.localPosition = new Vector3(i * xDis, 0, 0);
            rewardItem.GetComponent<ItemPrefab>().Init(showMessage.vipReward[i]);
        }
        // When a push message exists, the push panel takes the place of the information block.
        if (pushMessage != null)
        {
            pushPanel.gameObject.SetActive(true);
            pushPanel.Init(0);
            Information.SetActive(false);
        }
        else
        {
            pushPanel.gameObject.SetActive(false);
            Information.SetActive(true);
        }
    }
    public void StartGame()
    {
        MusicManager.instance.StopUIMusic();
        MusicManager.instance.PlayBtnClick();
        // This panel, the level list and the role panel are hidden before the level scene is
        // loaded.
        UIManager.instance.HidePanel(Name, false);
        UIManager.instance.HidePanel("GameLevelsPanel", false);
        UIManager.instance.HidePanel("RolesPanel", false);
        LTUIInterface.instance.GoToLevelModelScene();
    }
    public void VipClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情页面", "显示VIP页面按钮", "");
        MusicManager.instance.PlayBtnClick();
        VipShowPanel.Show("关卡详情页面");
    }
    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        // PrevBox is reset before the panel hides.
        DemoSceneManager.instance.PrevBox.Reset();
        UIManager.instance.HidePanel(Name, true);
    }

    /// <summary>
    /// Lets other code hide the panel by its Name without holding an instance.
    /// </summary>
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
