using UnityEngine;

/// <summary>
/// 关卡里的NPC管理（LevelModelManager 持有）
/// </summary>
public class NPCManager : MonoBehaviour
{
}
