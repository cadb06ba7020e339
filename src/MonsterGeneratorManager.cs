/*
 * Keeps a running total of monsters for the current battle, raised by AddMonsterTotalNum.
 */
using UnityEngine;

/// <summary>
/// 守塔战的怪物生成器：本场怪物总数
/// </summary>
public class MonsterGeneratorManager : MonoBehaviour
{
    public int monsterTotalNum;

    public void AddMonsterTotalNum(int num)
    {
        monsterTotalNum += num;
    }
}
