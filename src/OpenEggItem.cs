using System.Collections.Generic;

/// <summary>
/// 一次开蛋（十连抽）得到的物品
/// </summary>
public class OpenEggItem
{
    /// <summary>
    /// Holds SuperCount items after GetOpenEggItem; the first item may be a forced one.
    /// </summary>
    public List<Item> items = new List<Item>();
}
