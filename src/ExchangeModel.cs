/*
 * Plain data holder for one exchange: item gained, item consumed, quantity and a repeat flag.
 */
using UnityEngine;

using CallBack;
using UIExtensions;

public class ExchangeModel
{
	public Item exchangeItem;//兑换的
	public Item debrisItem;//消耗的
	public int exchangeNum;//兑换数量
	public bool isExchangeAgain;
}
