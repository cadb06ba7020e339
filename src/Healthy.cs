/*
 * Serializable character health: HP, death flag and when invincibility ends.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色的生命：血量、死亡、无敌时间
/// </summary>
[Serializable]
public class Healthy
{
    public float maxHp = 100f;
    public float hp = 100f;
    public bool isDie = false;

    private float invincibleEndTime = -1f;

    /// <summary>
    /// 无敌 seconds 秒
    /// </summary>
    public void SetInvincible(float seconds)
    {
        // Keeps the later end time, so a 3 s call never cuts a 5 s window short.
        invincibleEndTime = Mathf.Max(invincibleEndTime, Time.time + seconds);
    }
}
