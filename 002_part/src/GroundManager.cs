using UnityEngine;

/// <summary>
/// 赛道地块：当前地块，是否反向跑
/// </summary>
public class GroundManager : MonoBehaviour
{
    public static GroundManager Instance;

    /// <summary>反向跑（角色背对前进方向）</summary>
    public bool isReverse;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>玩家所在的地块：起点离玩家最近的地块</summary>
    public MapNode curGround
    {
        get
        {
            MapNode nearest = null;
            float best = float.MaxValue;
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
