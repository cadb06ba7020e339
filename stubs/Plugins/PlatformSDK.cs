// Stand-ins for the platform SDKs (SDKManager's Android sign-in/ads SDK, IOSSDKManager's iOS bridge): sign-in, exit,
// pause and group calls are logged and answer "not available"; ads and free videos answer "not shown"; the iOS alert is
// not shown and answers its first button.
using UnityEngine;

/// <summary>
/// SDK 回调（视频结果 "1" 看完 / "0" 未加载或失败；弹框按钮序号）
/// </summary>
public delegate void OnServerCallback(string data);

/// <summary>
/// iOS 支付/恢复购买的结果
/// </summary>
public delegate void OnIOSPaySuccess(bool result, int chargeId, string productIdentifier);

public class SDKManager
{
    static SDKManager _instance;
    public static SDKManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SDKManager();
            }
            return _instance;
        }
    }

    public PlatformSDK sdkInstance = new PlatformSDK();

    public class PlatformSDK
    {
        public void Login()
        {
            Debug.Log("[SDK] Login: not available");
        }

        /// <summary>
        /// 渠道退出框：不可用，游戏不退出
        /// </summary>
        public void ExitGame()
        {
            Debug.Log("[SDK] ExitGame: not available");
        }

        public void OnGamePause()
        {
            Debug.Log("[SDK] OnGamePause: not available");
        }

        public void ShowAD()
        {
            Debug.Log("[SDK] ShowAD: not shown");
        }

        public void ShowInitBanner(bool show)
        {
            Debug.Log("[SDK] ShowInitBanner(" + show + "): not shown");
        }
    }
}

public class IOSSDKManager
{
    /// <summary>
    /// 视频未加载完毕或播放失败
    /// </summary>
    const string VideoFailed = "0";
    /// <summary>
    /// 弹框的确定按钮（第一个按钮，如同玩家点了它）
    /// </summary>
    const string AlertOkIndex = "0";

    static IOSSDKManager _instance;
    public static IOSSDKManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new IOSSDKManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 免费视频：没有广告，回调失败码
    /// </summary>
    public void ShowDomobVideo(int pos, OnServerCallback callback)
    {
        Debug.Log("[IOSSDK] ShowDomobVideo(" + pos + "): not shown");
        if (callback != null)
        {
            callback(VideoFailed);
        }
    }

    public void ShowThirdAdView(int type)
    {
        Debug.Log("[IOSSDK] ShowThirdAdView(" + type + "): not shown");
    }

    /// <summary>
    /// 系统弹框：不显示，按第一个按钮（okText）回调
    /// </summary>
    public void ShowIOSAlertView(string title, string message, string okText, string cancelText, OnServerCallback callback)
    {
        Debug.Log("[IOSSDK] ShowIOSAlertView(" + title + "): answered " + okText);
        if (callback != null)
        {
            callback(AlertOkIndex);
        }
    }

    public void ShowJoinGroupView()
    {
        Debug.Log("[IOSSDK] ShowJoinGroupView: not available");
    }
}
