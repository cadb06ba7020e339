/// <summary>
/// Plain data for one pet skill: name, skill type and duration.
/// </summary>
public class PetSkill
{
    public string m_Name;
    public SkillType m_SkillType;
    public float m_Duration;
}
