/// <summary>
/// 武器技能：名字和图标
/// </summary>
public class EquipSkill
{
    /// <summary>
    /// Filled from EquipConfig.skillName and skillSpriteName by EquipAttribute.
    /// </summary>
    public string m_Name;
    public string skillSpriteName;
}
