/*
 * Shows a purchase panel for a fixed gift bundle and grants its contents when the payment
 * succeeds. Show opens the panel variant picked by IsSmallBtnUI, stores the callback and refreshes
 * price 49. It uses instance right after ShowPanel, so the panel's Awake must already have run.
 * OnBuy logs and starts a tagged payment whose result goes to BuyResult, and a successful result
 * closes the panel.
 */
using UnityEngine;

/**
 * 新手礼包
 */

public class LittleGiftPanel : MonoBehaviour {
	private static LittleGiftPanel instance;

	/// <summary>
	/// Show and Hide both read this, so IsSmallBtnUI must give the same answer between them or the
	/// wrong panel is hidden.
	/// </summary>
	private static string Name {
		get{
			if(DataController.instance.IsSmallBtnUI())
				return "LittleGiftPanel";
			else
				return "LittleGiftPanel_NotStandard";
		}
	}	
	private int priceId = 49;
	public PriceItem BuyPrice;
	private CallBack_Void_B buyCallback;

	
	#region 生命周期
	
	public void Awake() {
		instance = this;
	}
	#endregion
	
	#region 接口
	
	public static void Show(int depth = 0, CallBack_Void_B callback  = null) {
		UIManager.instance.ShowPanel(Name, depth);
		instance.buyCallback = callback;
		instance.initPage();
	}

	public static void Hide() {
		UIManager.instance.HidePanel(Name, true);
	}
	#endregion
	
	#region 界面
	
	private void initPage() {
		
		
		MusicManager.instance.PlayNewPlayerGiftSound();
		
		BuyPrice.Refresh(priceId);
	}
	#endregion
	
	#region 用户事件

	public void OnBuy() {
		
        AldeniaManager.instance.logSender.SendPageLog(false,"新手礼包界面","购买新手礼包按钮","");
		LogSender.SaveIntentPayInfo(PayReason.Level, 1019, -1, -1, PayPos.Lottery, "");

		PaymentManager.instance.StartPayByTag(-1,"newPlayerGifts",1,BuyResult);

	}

	/// <summary>
	/// A failed payment does nothing. On success item 306 is added only if none is held, so repeat
	/// purchases do not stack it, while diamonds and gold are always added. cid and num are not
	/// used.
	/// </summary>
	private void BuyResult(bool result, int cid,int num){
		if(result){
			LTUIInterface.instance.UINewPlayerGifFirst = false;
			if(!( ItemManager.instance.GetItem(306).Count > 0))
				ItemManager.instance.AddItem(306, 1);
			ItemManager.instance.AddItem(ItemID.Diamond, 20);
			ItemManager.instance.AddItem(ItemID.Gold, 3888);
			UIManager.instance.showAlertTip(LanguageManager.GetString("已获得新手礼包"));
			if(buyCallback!=null)
				buyCallback(true);
			OnClose();
		}
	}

	public void OnClose() {
		Hide();
	}
	#endregion
	
}
