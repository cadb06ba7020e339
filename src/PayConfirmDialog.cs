/*
 * Runs a confirmation dialog for a purchase. Show opens it 1500 above the current top depth and
 * stores the item, count, message and listener. Confirm closes it and calls OnConfirm. Close calls
 * OnCancel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayConfirmDialog:MonoBehaviour
{
	private const string Name = "PayConfirmDialog";
	private OnConfirmPaymentListener callback;

    private static PayConfirmDialog instance;
	
	private ItemID itemId;
	private int nums;

    public Image spLogo;
    public Text labMessage;
    #region static function
    public static void Show(ItemID itemId, string msg, int nums, OnConfirmPaymentListener callback)
	{	
        // The panel is shown before instance is used, so its Awake must have set instance by then.
        UIManager.instance.ShowPanel(Name, LTUIInterface.instance.GetTopDepth() + 1500);
        instance.ShowPage(itemId, nums, msg, callback);
	}
    #endregion static function

    #region function

    void Awake()
    {
        instance = this;
    }
    void ShowPage(ItemID itemId, int nums, string msg, OnConfirmPaymentListener callback)
	{
		this.itemId = itemId;
		this.nums = nums;
        this.callback = callback;
        labMessage.text = msg;
    }

	private void Refresh()
	{
        ImageUtil.SetSprite(spLogo, ItemManager.instance.GetItem(itemId).spriteName);
		if(itemId == ItemID.Diamond)
		{
			labMessage.text = "钻石不足，是否立即购买?";
		}
		else
		{
			labMessage.text = "金币不足，是否立即购买?";
		}
	}


	public void OnConfirm()
	{
		ClosePage(true);
		
		if(callback != null)
		{
			callback.OnConfirm();
		}
	}
	
	public void OnClose()
	{
		ClosePage(false);
	}
	
	/// <summary>
	/// The click sound and hide happen on both paths. OnCancel is called here only for a false
	/// result, and OnConfirm calls the listener after the panel is hidden.
	/// </summary>
	private void ClosePage(bool result)
	{
		MusicManager.instance.PlayBtnClick();
		UIManager.instance.HidePanel(Name, false);
		if(!result && callback != null)
		{
			callback.OnCancel();
		}
	}
    #endregion function
}
