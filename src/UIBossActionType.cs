/// <summary>
/// 关卡地图上Boss头像的动作（配置里是数字）
/// </summary>
public enum UIBossActionType
{
    /// <summary>
    /// 停在关卡上
    /// </summary>
    stayIn,
    /// <summary>
    /// 移动到下一个关卡
    /// </summary>
    move,
    /// <summary>
    /// 被击败消失
    /// </summary>
    destroy,
}
