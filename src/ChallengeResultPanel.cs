/*
 * Shows the result of one special-level challenge and animates a progress bar toward the share of
 * that level's challenges completed so far. Show records whether the run succeeded and then runs
 * initPage, which on success grants SOUL currency and records one more completion before working
 * out the target ratio. Update eases the slider and percent label toward that ratio each frame.
 * The continue, close and chest handlers compare the stored completion count with the level's
 * ChCount to pick the next screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeResultPanel : MonoBehaviour {

	private const string Name = "ChallengeResultPanel";
	
	private static ChallengeResultPanel instance;

	public Text PercentLbl;
	public Slider PercentSlider;
    public GameObject SuccessTitel;
    public GameObject FailTitle;

    private int curChId;
	private float targetPercent;
    private bool success;

    SpecialLevelConfig sLevelCfg;


	void Awake(){
		instance = this;
	}

    public static void Show(bool isSuccess, int depth = 0)
    {
		UIManager.instance.ShowPanel (Name, depth);

        // initPage reads success, so it has to be set before initPage runs.
        instance.success = isSuccess;
		instance.initPage ();
	}

	public static void Hide(){
		UIManager.instance.HidePanel (Name , false);
	}

	private void initPage(){

        SuccessTitel.SetActive(success);
        FailTitle.SetActive(!success);

		curChId = LTUIInterface.instance.CurChallengeId;
		sLevelCfg = ModelLevelManager.instance.GetSpecialMessage (curChId);

        if (success)
        {
            ItemManager.instance.AddItem(ItemID.SOUL, LTUIInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.SOUL));

            // Updating the stored completion count here means the read just below already counts
            // this run.
            ModelLevelManager.instance.SpecialLvChCount--;
            int compCount = ModelLevelManager.instance.GetSpeLvCompCount(curChId);
            ModelLevelManager.instance.SetSpeLvCompCount(curChId, compCount + 1);
        }
        

		int curCcount = ModelLevelManager.instance.GetSpeLvCompCount (curChId);
		int sChallengeCount = sLevelCfg.ChCount;
		// For example, 3 completions out of a ChCount of 5 gives a target of 0.6, which the label
		// shows as 60%.
		targetPercent = curCcount * 1.0f / sChallengeCount;

		PercentLbl.text = 0 + "%";
		PercentSlider.value = 0f;
	}

	void Update(){
		if (PercentSlider.value != targetPercent) {
			// Each frame the slider moves a deltaTime fraction of the remaining gap, so it slows
			// as it closes in; the snap below ends the approach and stops Update from changing the
			// slider.
			PercentSlider.value = Mathf.Lerp (PercentSlider.value, targetPercent, Time.deltaTime);

			if (Mathf.Abs (targetPercent - PercentSlider.value) <= 0.01f) {
				PercentSlider.value = targetPercent;
			}

			PercentLbl.text = ((int)(PercentSlider.value * 100)) + "%";
		}
	}

	public void OnClose()
    {
		Hide ();
        UIManager.instance.HidePanel("GameRunPanel", false);
        UIDemo1SceneMgr.instance.Reset();

        LoadGameSceneUI.Show(false, LoadSceneType.主界面加载游戏主界面);
	}

    public void OnCotinue()
    {
        int curCcount = ModelLevelManager.instance.GetSpeLvCompCount(curChId);
        if (curCcount >= sLevelCfg.ChCount)
        {
            OnClose();
        }
        else
        {
            Hide();
            ChallengePanel.Show(sLevelCfg, 1);
        }
    }
  
    public void OnClickChest()
    {
        // The chest responds only after the bar has reached its target.
        if (PercentSlider.value != targetPercent) return;

        int curCcount = ModelLevelManager.instance.GetSpeLvCompCount(curChId);
        if (curCcount < sLevelCfg.ChCount)
        {
            //显示全部奖励
            ChallengeRewardPanel.Show(sLevelCfg, ChallengeRewardType.预览);
        }
        else {
            if (ModelLevelManager.instance.GetSpeLvState(curChId) == 0)
            {
                ChallengeRewardPanel.Show(sLevelCfg, ChallengeRewardType.获得主奖励);
            }
            else {
                UIManager.instance.showAlertTip(LanguageManager.GetString("奖励已领取"));
            }
            
        }
    }

}
