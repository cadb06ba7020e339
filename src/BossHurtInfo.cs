/*
 * Groups an AttackType, a world position to show at, and a HurtNum value.
 */
using UnityEngine;

public class BossHurtInfo
{
    public AttackBossType AttackType;
    public Vector3 ShowWorldPos;
    public int HurtNum;
}
