/*
 * Track-segment singleton. Each frame while running, it finds the MapNode with the highest ID and
 * ends the level once the player has reached that node's end point. curGround returns the node
 * whose start is nearest the player.
 */
using UnityEngine;

/// <summary>
/// 赛道地块：当前地块，是否反向跑
/// </summary>
public class GroundManager : MonoBehaviour
{
    public static GroundManager Instance;

    /// <summary>
    /// 反向跑（角色背对前进方向）
    /// </summary>
    public bool isReverse;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 玩家跑过赛道最后一个地块的终点：本局结束，由关卡按完成数判定胜负
    /// </summary>
    void Update()
    {
        if (Master.GameState != GameState.Running || PlayerControl.Instance == null)
        {
            return;
        }
        MapNode last = null;
        foreach (MapNode node in FindObjectsOfType<MapNode>())
        {
            if (last == null || node.ID > last.ID)
            {
                last = node;
            }
        }
        Transform player = PlayerControl.Instance.trans;
        // A dot product of zero or less means the end point is level with or behind the player's
        // facing direction; an end point 5 units straight ahead gives 5 and the run continues.
        if (last != null && last.EndPoint != null && Vector3.Dot(last.EndPoint.position - player.position, player.forward) <= 0f)
        {
            LevelModelManager.Instance.OnLevelEnd();
        }
    }

    /// <summary>
    /// 玩家所在的地块：起点离玩家最近的地块
    /// </summary>
    public MapNode curGround
    {
        get
        {
            MapNode nearest = null;
            float best = float.MaxValue;
            // Falls back to this object's position when there is no player; with no nodes the
            // result is null.
            Vector3 pos = PlayerControl.Instance != null ? PlayerControl.Instance.trans.position : transform.position;
            foreach (MapNode node in FindObjectsOfType<MapNode>())
            {
                Vector3 start = node.StartPoint != null ? node.StartPoint.position : node.transform.position;
                float d = (start - pos).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    nearest = node;
                }
            }
            return nearest;
        }
    }
}
