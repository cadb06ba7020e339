using UnityEngine;

/// <summary>
/// 打怪兽玩法调用界面的接口（由 BeastImp 实现，经 KillBeastPanel.BeastImpl 取得）
/// </summary>
public interface BeastInterface
{
    /// <summary>
    /// 在击中位置显示获得的金币数
    /// </summary>
    void ShowCoinNumTips(int num, Vector3 fromPos);
}
