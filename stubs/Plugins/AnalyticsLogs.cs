// Stand-ins for the game's analytics bridges (Joymeng play log, pay-intent log, device/step/page loggers, Dortanor debug
// log): each writes the event to the log and returns; nothing is sent.
using System;
using UnityEngine;

public class JoymengManager
{
    static JoymengManager _instance;
    public static JoymengManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new JoymengManager();
            }
            return _instance;
        }
    }

    public PlayLogSender logSender = new PlayLogSender();

    public class PlayLogSender
    {
        /// <summary>
        /// 一局结束的统计
        /// </summary>
        public void sendPlayLog(bool result)
        {
            Debug.Log("[Joymeng] play log: " + (result ? "win" : "lose"));
        }
    }
}

/// <summary>
/// 支付意向统计
/// </summary>
public static class LogSender
{
    public enum PayReason
    {
        START
    }

    /// <summary>
    /// 商店用的形式（LogSender.PayReason）
    /// </summary>
    public static void SaveIntentPayInfo(PayReason reason, int itemId, int from, int to, Enum pos)
    {
        Debug.Log("[LogSender] pay intent: " + reason + ", item " + itemId + ", " + from + " -> " + to + ", pos " + pos);
    }

    /// <summary>
    /// 其他界面用的形式（游戏的 PayReason）
    /// </summary>
    public static void SaveIntentPayInfo(Enum reason, int itemId, int from, int to, Enum pos, string extra)
    {
        Debug.Log("[LogSender] pay intent: " + reason + ", item " + itemId + ", " + from + " -> " + to + ", pos " + pos + (string.IsNullOrEmpty(extra) ? "" : ", " + extra));
    }
}

/// <summary>
/// 设备启动/加载统计
/// </summary>
public class DevieceLogManager
{
    static DevieceLogManager _instance;
    public static DevieceLogManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DevieceLogManager();
            }
            return _instance;
        }
    }

    public void SendEnterGameStep()
    {
        Debug.Log("[DeviceLog] enter game");
    }

    public void SendLoadingStart()
    {
        Debug.Log("[DeviceLog] loading start");
    }

    public void SendLoadingFinish()
    {
        Debug.Log("[DeviceLog] loading finish");
    }
}

/// <summary>
/// 新手步骤统计
/// </summary>
public class StepLoggerManager
{
    static StepLoggerManager _instance;
    public static StepLoggerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StepLoggerManager();
            }
            return _instance;
        }
    }

    public void SendStep(int step)
    {
        Debug.Log("[StepLog] step " + step);
    }
}

/// <summary>
/// 页面访问统计
/// </summary>
public class LogPageManager
{
    static LogPageManager _instance;
    public static LogPageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LogPageManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 最后记录的页面 id（没有记录时为 0）
    /// </summary>
    public int TopPageId;

    /// <summary>
    /// 退出前发送缓存的页面记录
    /// </summary>
    public void Flush()
    {
        Debug.Log("[PageLog] flush, top page " + TopPageId);
    }
}

/// <summary>
/// 调试日志
/// </summary>
public static class DortanorLog
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
