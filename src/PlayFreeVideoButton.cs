/*
 * Plays a rewarded video. When the SDK callback reports "1", it grants the configured diamonds and
 * coins, shows a tip for each and fires onEvent. Any other result goes to PlayVideoFailed for a
 * message.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using DataKeeper;
using UIAssistTools;
using GM;
using ILRDemo;

public class PlayFreeVideoButton : MonoBehaviour
{
	public UnityEvent onEvent;

	public int giveDiamondNum = 0;
	public int giveCoinNum = 0;

	public void OnClickPlayVideo(int pos)
	{
		// The slot is forced into -4..-1, so 0 becomes -1 and -7 becomes -4.
		int m_pos = Mathf.Clamp(pos, -4, -1);
        HowinLog.Log("m_pos", m_pos);
		IOSSDKManager.instance.ShowDomobVideo(m_pos, new OnServerCallback((data) => {
			
			if(data == "1")
			{
				// A zero amount skips both the grant and its tip, so one button can give only
				// coins or only diamonds.
				if(giveDiamondNum != 0)
				{
					ItemManager.instance.AddItem(ItemID.Diamond, giveDiamondNum);
                    UIManager.instance.showAlertTip("恭喜获得" + giveDiamondNum + "个钻石");
				}
				if(giveCoinNum != 0)
				{
					ItemManager.instance.AddItem(ItemID.Coin, giveCoinNum);
                    UIManager.instance.showAlertTip("恭喜获得" + giveCoinNum + "个金币");
				}

				if(onEvent != null)
				{
					onEvent.Invoke();
				}
			}
			else
			{
				PlayVideoFailed(data);
			}
		}));
	}

	/// <summary>
	/// Result codes other than "-1", "0" and "2" show nothing.
	/// </summary>
	public void PlayVideoFailed(string data)
	{
		switch (data)
		{
			case "-1":
				UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
				break;
			case "0":
				UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
				break;
			case "2":
				UIManager.instance.showAlertTip("视频未看完，不能获得钻石哦!");
				break;
		}
	}
}
