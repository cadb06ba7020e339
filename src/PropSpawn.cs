/*
 * Collects on trigger: only colliders tagged Player pick it up, and the event carries the prop
 * type plus the duration inherited from SpawnBase.
 */
using UnityEngine;

/// <summary>
/// 赛道上的道具（磁铁、飞行器、宠物、技能道具）：玩家碰到后发 CharacterGetPropEvent 给 SkillControl，放回对象池
/// </summary>
public class PropSpawn : SpawnBase
{
    public PropSpawnType propType;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetPropEvent(propType, duration));
            SpawnManager.Instance.AddObjectToPool(gameObject);
        }
    }
}
