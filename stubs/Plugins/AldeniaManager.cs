// Stand-in for the Aldenia SDK bridge: its analytics sender (logSender) writes each event to the log;
// its platform calls (aldeniaSDK: ads, mail, rank, activity pages, carrier check) are logged and answer "not available".
using UnityEngine;

public class AldeniaManager
{
    static AldeniaManager _instance;
    public static AldeniaManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AldeniaManager();
            }
            return _instance;
        }
    }

    public PageLogSender logSender = new PageLogSender();
    public SDK aldeniaSDK = new SDK();

    /// <summary>
    /// 页面/按钮统计：写入日志
    /// </summary>
    public class PageLogSender
    {
        public void SendPageLog(bool isPage, string page, string button, string extra = "")
        {
            Debug.Log("[Aldenia] page log: " + page + " / " + button + (string.IsNullOrEmpty(extra) ? "" : " / " + extra) + (isPage ? " (page)" : ""));
        }

        public void SendTmpLog(int level, int charge, int value, string extra)
        {
            Debug.Log("[Aldenia] tmp log: level " + level + ", charge " + charge + ", value " + value + (extra == null ? "" : ", " + extra));
        }
    }

    /// <summary>
    /// 平台功能：不可用
    /// </summary>
    public class SDK
    {
        /// <summary>
        /// 联通卡检测：无运营商 SDK，答 false
        /// </summary>
        public bool IsCU()
        {
            Debug.Log("[Aldenia] IsCU: not available");
            return false;
        }

        public void JumpIntoGameType(string type)
        {
            Debug.Log("[Aldenia] JumpIntoGameType(" + type + "): not available");
        }

        public void openOldRank(string id, string type)
        {
            Debug.Log("[Aldenia] openOldRank(" + id + ", " + type + "): not available");
        }

        /// <summary>
        /// 活动页：未开启，答 false
        /// </summary>
        public bool showActivityPage(bool force)
        {
            Debug.Log("[Aldenia] showActivityPage: not available");
            return false;
        }

        public void showInitAd()
        {
            Debug.Log("[Aldenia] showInitAd: not shown");
        }

        public void showMailDialogT(string type)
        {
            Debug.Log("[Aldenia] showMailDialogT(" + type + "): not available");
        }
    }
}
