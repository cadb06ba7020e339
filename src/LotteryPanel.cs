/*
 * A panel with two purchase buttons. Each button sends a page log, plays the click sound and calls
 * PayTools.BuyItem with a fixed price argument: 68 for the normal draw and 69 for the super draw.
 * The draw is started from the purchase callback, and only when the purchase reports success; it
 * then opens LotteryResultPanel with the matching lottery type. Closing only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class LotteryPanel : MonoBehaviour
{
    public const string Name = "LotteryPanel";

    /// <summary>
    /// 关闭抽奖十连抽界面
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    /// <summary>
    /// 点击十连抽
    /// </summary>
    public void OnNormalLottery()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽页面", "打开普通探险按钮");
        MusicManager.instance.PlayBtnClick();
        int price = 68;
        // Nothing happens after this call returns; the result comes back later through
        // OnBuyNormalResult.
        PayTools.BuyItem(1160, price, 1, PayPos.LOTTERY_NORMAL, OnBuyNormalResult);
    }

    private void OnBuyNormalResult(bool result)
    {
        if(result)
        {
            // LotteryResultPanel's normal path never reads this parameter. Only its super path
            // reads one, passing the parameter's itemId to GetOpenEggItem.
            OpenEggParam param = new OpenEggParam(0, -1, 1, false, OpenEggParam.OpenEggReason.NORMAL);
            LotteryResultPanel.Show(LotteryType.NORMAL, OpenEggFrom.LOTTERY_NORMAL, param);
        }
    }

    public void OnSuperLottery()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽页面", "打开神秘探险按钮");
        MusicManager.instance.PlayBtnClick();
        int price = 69;
        PayTools.BuyItem(1160, price, 2, PayPos.LOTTERY_NORMAL, OnBuySuperlResult);
    }

    private void OnBuySuperlResult(bool result)
    {
        if (result)
        {
            OpenEggParam param = new OpenEggParam(1, -1, 1, false, OpenEggParam.OpenEggReason.NORMAL);
            LotteryResultPanel.Show(LotteryType.SUPER, OpenEggFrom.LOTTERY_NORMAL, param);
        }
    }
}
