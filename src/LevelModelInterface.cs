/*
 * Implements ModelLevelInterface as a bridge from level code to the UI, audio, item, log and
 * payment singletons. Most methods forward a single call, and several have empty bodies. Buying
 * permanent physical uses a one-shot subscription: BuyPermanentPhysical attaches OnPayResult to
 * PaymentManager.onPayResult and stores the callback. OnPayResult then reports the result, clears
 * the callback and detaches itself. GameFinish picks the result screen by the current level type.
 */
using UnityEngine;
using CallBack;

public class LevelModelInterface : ModelLevelInterface 
{
	#region implement ModelLevelInterface
	public void EnterModelLevel()
	{
		LTUIInterface.instance.GoToLevelModelScene ();
	}
    
    public void ContinueGame()
	{
        LTUIInterface.instance.PayResurrect(PayPos.模块关卡);
	}

    private void ContinueResult(bool isPayOk, int cid, int num)
    {
        if (isPayOk)
        {
            this.ContinueGame();
        }
    }

    public void GameOver()
    {
    }

    private void OnMenuLoaded()
    {
		HowinLog.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel", false);
        GameObject.Find("Start").SendMessage("ZoomIn");
    }

    public void UpdatePlayer()
    {
    }

    public void PurchaseDiamond()
    {
    }

    public void PurchaseCoin()
    {
    }

    public void ChallengeZeroStar()
    {
        // Grants coins equal to the single-round coin amount that LTUIInterface reports for the
        // player.
        ItemManager.instance.AddItem(ItemID.Coin, LTUIInterface.instance.GetPlayerSingleRoundCurrencyWithAdd(ItemID.Coin));
    }

    public void BuyPermanentPhysical(ItemID itemId, int num, CallBack_Void_B buyPermanentPhysicalResult)
    {
        // The handler is attached before StartBuyItem runs so a result raised during the call
        // still reaches it.
        PaymentManager.instance.onPayResult += OnPayResult;
        this.payCallBack = buyPermanentPhysicalResult;
        int pay_code = -1;
        // Coin maps to code 230; every other item id, diamonds included, maps to 231.
        if (itemId == ItemID.Coin)
        {
            pay_code = PayCodes.PAY_GAME_LEVEL_PHYSIC_COIN;
        }
        else
        {
            pay_code = PayCodes.PAY_GAME_LEVEL_PHYSIC_DIAMOND;
        }
        PaymentManager.instance.StartBuyItem(pay_code, itemId, num);
    }
	
	private CallBack_Void_B payCallBack;
	public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
	{	
		// Inclusive band 230 to 250 from PayCodes; a result with any other code calls no callback
		// but still clears it and detaches below.
		if (requestCode >= PayCodes.PAY_GAME_LEVEL_MODULES && requestCode <= PayCodes.PAY_GAME_LEVEL_MODULES_END)
		{	
			// Only resultCode 1 counts as success; any other value reports false.
			if (resultCode == 1)
			{
                //----付费成功
				if (payCallBack != null)
				{
					payCallBack(true);
				}
			}
			else
			{
                //----付费失败
				if (payCallBack != null)
				{
					payCallBack(false);
				}
			}
		}
        // Runs for every result, so the handler fires at most once per purchase and a later
        // purchase must resubscribe.
        payCallBack = null;
        PaymentManager.instance.onPayResult -= OnPayResult;
	}
	#endregion
    
	public bool shouldShowHelp()
    {
		int roleId = GameDataManager.getCurrentRoleId();
		Item role = ItemManager.instance.GetItem(roleId);
		// Help is shown only for the starting role at level 1; any other role or level returns
		// false.
		if (roleId == RoleManager.RoleStartId && role.Level == 1)
		{
			return true;
		} 
		return false;
    }
	
	public void UpdatePlayer(bool isFirstTime)
	{
	}
    
    public void GamePanelOnClose()
    {
    }

    public void SendGameOverLog(bool result)
    {
		// Stores the absolute run score under ChouMa before the play log is sent.
		GameDataManager.setVal(G_DataType.ChouMa, Mathf.Abs(LTUIInterface.instance.GetPlayerRunScoreWithAdd()));
		JoymengManager.instance.logSender.sendPlayLog(result);
    }

    public void StopBGMWhenModelLevelGameOver()
    {
        MusicManager.instance.StopBGM();
    }

    public void BackModelLevelListAndShow()
    {
    }

	public void PlayGameResultVoice (bool isWin)
	{
	}
    
    public void SetResurrectMessage(ChallengeFailedResultMessage message)
    {
    }
    public void ShowRolePropertyUI()
    {
    }

    public PushMessage GetPushMessage(int levelId, int Position)
    {
        return UIPushManager.instance.GetPushMessage(levelId, Position);
    }
	
	public void GameFinish(float point)
	{
        HowinLog.Log("GAMEFINISH");
		// 考验挑战 levels show ChallengeResultPanel with fixed arguments and ignore point; other
		// levels get point truncated, so 87.9 shows as 87.
		if(LTUIInterface.instance.CurLevelType == LevelType.考验挑战)
		{
			ChallengeResultPanel.Show(true, 0);
		}
		else
		{
            GameResultUI.Show((int)point);
		}
		
	}
    #region 剧情关卡相关
    public void PauseGame()
    {

    }
    public void ResumeGame()
    {

    }
    public void PlayStorySound(int soundId)
    {
        MusicManager.instance.PlayStorySound(soundId);
    }
    public void ShowSpecialPage(PageType page)
    {

    }
    public void PlayStarReward(int index)
    {
    }
    public void ShowEquipGifUI()
    {

    }
   
    public void ShowStoryPanel(StoryClass sc)
    {
        // The panel is shown first, then the StoryPanel singleton is refreshed with the story
        // data.
        UIManager.instance.ShowPanel("StoryPanel", 300);
        StoryPanel.instance.Refresh(sc);
    }
    #endregion
   
    
}
