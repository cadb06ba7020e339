using UnityEngine;

/// <summary>
/// 标记特效要挂到角色模型的哪根骨骼上（UIAnimatorControl.ShowRoleEffect 按 BoneName 挂）
/// </summary>
public class ParticleToBone : MonoBehaviour
{
    /// <summary>
    /// Bone path read by UIAnimatorControl.ShowRoleEffect when attaching this effect.
    /// </summary>
    [HowinInspectorLabel("骨骼路径")]
    public string BoneName;
}
