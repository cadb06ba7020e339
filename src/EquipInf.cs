/// <summary>
/// 武器模块对游戏的接口（EquipInfImpl 实现）：升级付费前标记特殊用户的购买展示
/// </summary>
public interface EquipInf
{
    /// <summary>
    /// Called before an upgrade payment with the equipment id and the reason for paying.
    /// </summary>
    void SetShowSpecialUserBuyItem(int _itemId, PayReason _reson);
}
