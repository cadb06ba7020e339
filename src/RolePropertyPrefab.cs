/*
 * Upgrades one property of one role by a single level. It pays the item price on the next level's
 * node through ItemManager, then adds that spend, times the node's upgradeCount, to the role's
 * fight value in the shared RolePropertyManager config.
 */
using UnityEngine;

/// <summary>
/// 属性培养界面（Resources/UI/RolePropertyPrefab）：显示一个角色的一项属性，升级按钮花费该级价格升一级
/// </summary>
public class RolePropertyPrefab : MonoBehaviour
{
    public static RolePropertyPrefab instance;

    public int roleId = 100;
    /// <summary>
    /// 当前选中的属性（RolePropertyId）
    /// </summary>
    public int propertyId;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 升一级：已解锁、未超过角色等级、钱够时
    /// </summary>
    public void OnUpgrade()
    {
        RolePropertyConfig config = RolePropertyManager.instance.GetRoleProperty(roleId);
        int next = config.GetPropertyLevel(propertyId) + 1;
        int rLevel = RolePropertyManager.instance.GetRoleLevel();
        // Stops when the next level would pass the role level, or when the role level is below the
        // unlock level read from the level -1 node. For example, role level 5 and property level 5
        // give next 6 > 5, so nothing is spent.
        if (next > rLevel || rLevel < config.GetRoleProperty(propertyId, -1).unlockLevel)
        {
            return;
        }
        RolePropertyConfig.PropertyNode node = config.GetRoleProperty(propertyId, next);
        Item price = node.GetPriceItem();
        if (ItemManager.instance.UseItem(price.itemId, price.Count))
        {
            config.AddFightValue(price.Count * node.upgradeCount);
            config.SetPropertyLevel(propertyId, next);
        }
    }
}
