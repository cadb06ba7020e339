/*
 * Starts a run when the scene starts. Start resets the per-run counters, turns on level mode and
 * normal-run mode, initialises LevelModelManager, and only then sets the state to Running. The
 * static OnEnemyKilled adds kills to GameDataManager.
 */
using UnityEngine;

/// <summary>
/// 跑酷场景的游戏控制：当前是否关卡模式（与 Master.isLevelMode 同一个值）；场景开始时开始一局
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

    /// <summary>
    /// 开始一局：清零本局数值，读关卡目标，开跑
    /// </summary>
    void Start()
    {
        isLevelMode = true;
        // Only these per-run values are zeroed; HISTORY_KILL_COUNT keeps accumulating across runs.
        foreach (G_DataType type in new[] { G_DataType.COIN, G_DataType.KILL_NUM, G_DataType.BIGBOX_NUM, G_DataType.PICKUP_ITEM_NUM })
        {
            GameDataManager.setVal(type, 0);
        }
        DynamicData.RunScore = 0;
        DynamicData.RunTime = 0f;
        DynamicData.RunDistance = 0f;
        DynamicData.UsePropTime = 0f;
        Master.gameMode = GameMode.NormalRun;
        // Level targets are loaded before the state becomes Running.
        LevelModelManager.Instance.Initialize();
        Master.GameState = GameState.Running;
    }

    /// <summary>
    /// 玩家击败一个敌人：本局与历史击杀数加一，记下它倒下的位置
    /// </summary>
    public static void OnEnemyKilled(Vector3 position)
    {
        GameDataManager.addVal(G_DataType.KILL_NUM, 1);
        GameDataManager.addVal(G_DataType.HISTORY_KILL_COUNT, 1);
        // The null check lets kills still be counted when no LevelModelManager exists.
        if (LevelModelManager.Instance != null)
        {
            LevelModelManager.Instance.lastDieMonsterPos = position;
        }
    }
}
