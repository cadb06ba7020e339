using UnityEngine;

/// <summary>
/// 关卡地图上各关卡按钮的位置（按关卡顺序）
/// </summary>
public class ModelLevelPosition : MonoBehaviour
{
}
