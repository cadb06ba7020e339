/*
 * A serializable settings block embedded in PlayerControl; the runtime references to the tower and
 * the monster generators are left out of serialization.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家的攻击：击打动作id，单人守塔战（塔、怪物生成器、座驾）
/// </summary>
[Serializable]
public class PlayerAttackCtrl
{
    /// <summary>
    /// 击打怪物的动作id（AnimatorControl.playHitEnemy）
    /// </summary>
    public int AttackAnimID = 1;
    public int driverId;
    [NonSerialized]
    public DefenseTowerCtrl defenseTowerCtrl;
    [NonSerialized]
    public MonsterGeneratorManager monsterGenManager;

    /// <summary>
    /// 开始单人守塔战
    /// </summary>
    public void StartSingleManBattle()
    {
        // Only the game mode is switched; nothing else is started here.
        Master.SetGameMode(GameMode.Defense);
    }
}
