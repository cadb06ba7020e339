using System.Collections.Generic;

/// <summary>
/// 一个 VIP 等级在界面上显示的名字和特权说明
/// </summary>
public class VIPPanelShowMessage
{
    /// <summary>
    /// The empty defaults keep the name and the list non-null for levels that have no config.
    /// </summary>
    public string levelName = "";
    public List<string> showMessages = new List<string>();
}
