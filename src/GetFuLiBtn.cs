/*
 * Button handler that opens the iOS join-group view, only on iPhone builds or when the iOS test
 * flag is on.
 */
using UnityEngine;

public class GetFuLiBtn : MonoBehaviour
{

	/// <summary>
	/// 点击进入官方群
	/// </summary>
	public void OnClickToGetFuLi()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS)
		{
            IOSSDKManager.instance.ShowJoinGroupView();
        }
	}
}
