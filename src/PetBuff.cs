/// <summary>
/// 宠物在船上时给的加成：m_Id 为加成种类（2 分数，3 护盾时间，4 磁铁时间，见 AdditionManager）
/// </summary>
public class PetBuff
{
    /// <summary>
    /// Read with GetBuffBonus, which clamps the stage into m_Bonus.
    /// </summary>
    public int m_Id;
    /// <summary>
    /// 加成值，按进化阶段 1..3
    /// </summary>
    public float[] m_Bonus;
}
