/// <summary>
/// Implements EquipInf by passing the item id and pay reason unchanged to
/// PayTools.SetShowSpecialUserBuyItem.
/// </summary>
public class EquipInfImpl : EquipInf
{
    public void SetShowSpecialUserBuyItem(int _itemId, PayReason _reson)
    {
        PayTools.SetShowSpecialUserBuyItem(_itemId, _reson);
    }
}
