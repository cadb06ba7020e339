using UnityEngine;

/// <summary>
/// 跑酷场景的游戏控制：当前是否关卡模式（与 Master.isLevelMode 同一个值）
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl Instance;

    public bool isLevelMode
    {
        get { return Master.isLevelMode; }
        set { Master.isLevelMode = value; }
    }

    void Awake()
    {
        Instance = this;
    }
}
