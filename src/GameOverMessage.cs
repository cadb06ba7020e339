/*
 * Result of one finished run: level config, stars earned, target, icon and VIP reward list.
 */
using System.Collections.Generic;

/// <summary>
/// 一局结束的结算信息
/// </summary>
public class GameOverMessage
{
    public ModelLevelMessage Full_Message;
    public int starNumber;
    public string target;
    public string iconSprite;
    public List<Item> VIP_Reward = new List<Item>();
}
