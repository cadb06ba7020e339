using System.Collections.Generic;

/// <summary>
/// 一个角色的配置（Resources/RoleConfig.json 的一项）：价格都是计费点 id
/// </summary>
public class RoleAttribute
{
    /// <summary>
    /// An id from 100 up. getRoleAttr matches it exactly and does not turn an index into an id.
    /// </summary>
    public int roleId;
    /// <summary>
    /// 解锁角色的计费点（0：开局就有）
    /// </summary>
    public int unlockPayConfigId;
    /// <summary>
    /// 一键满级的计费点
    /// </summary>
    public int oneKeyUpgradePrice;
    /// <summary>
    /// 场景里的角色模型
    /// </summary>
    public string modelPath;
    /// <summary>
    /// 界面上带武器、带 UIAnimatorControl 的角色模型
    /// </summary>
    public string weaponModelPath;
    /// <summary>
    /// 各等级属性，按等级 1..满级
    /// </summary>
    public List<RoleLevelAttribute> levels;
    public FightValueConfig fightValue;
}
