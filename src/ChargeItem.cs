/*
 * Holds one tag and its list of charge configs; both start non-null.
 */
using System.Collections.Generic;

/// <summary>
/// 按标签归组的计费点（礼包、金币包 ...）
/// </summary>
public class ChargeItem
{
    public string tag = "";
    public List<chargeConfig> content = new List<chargeConfig>();
}
