/*
 * Integer request codes for payments, grouped into numbered bands. Each group's first constant is
 * a base that shares its value with the group's first specific code. Start and end pairs bound a
 * band; LevelModelInterface.OnPayResult tests the level band inclusively.
 */
using UnityEngine;

//计费代码扩展的时候，注意type的定义规则，解锁是1，升级是10
public class PayCodes
{
	//解锁角色
	public const int PAY_UNLOCK_ROLE = 1;
	/// <summary>
	/// Equal to PAY_UNLOCK_ROLE, so the two cannot be told apart by value.
	/// </summary>
	public const int PAY_UNLOCK_ROLE1 = 1;
	public const int PAY_UNLOCK_ROLE2 = 2;
	public const int PAY_UNLOCK_ROLE3 = 3;
	public const int PAY_UNLOCK_ROLE4 = 4;
	public const int PAY_UNLOCK_ROLE5 = 5;
    //升级角色
    public const int PAY_UPGRADE_ROLE = 10;
	/// <summary>
	/// Same value as the PAY_UPGRADE_ROLE base; upgrade codes run 10 to 13.
	/// </summary>
	public const int PAY_UPGRADE_ROLE1_2 = 10;
	public const int PAY_UPGRADE_ROLE2_3 = 11;
    public const int PAY_UPGRADE_ROLE3_4 = 12;
    public const int PAY_UPGRADE_ROLE4_5 = 13;
    //快速升级
    public const int PAY_QUICK_UPGRADE_ROLE = 20;
    //复活
	public const int PAY_RESURRECT = 30;
	/// <summary>
	/// Resurrect variants occupy 31 to 34, above the base 30.
	/// </summary>
	public const int PAY_RESURRECT_20 = 31;
	public const int PAY_RESURRECT_70 = 32;
	public const int PAY_RESURRECT_180 = 33;
    public const int PAY_RESURRECT_DIAMOND = 34;
    //游戏内购买道具
    public const int PAY_BUY_PROP = 40;
    /// <summary>
    /// Shares 40 with the PAY_BUY_PROP base; the _STORE variants take 43 to 45.
    /// </summary>
    public const int PAY_BUY_PROP_SHARK = 40;
    public const int PAY_BUY_PROP_MAGNET = 41;
    public const int PAY_BUY_PROP_SHIELD = 42;
    public const int PAY_BUY_PROP_SHARK_STORE = 43;
    public const int PAY_BUY_PROP_MAGNET_STORE = 44;
    public const int PAY_BUY_PROP_SHIELD_STORE = 45;
    public const int PAY_BUY_PROP_DOUBLE_COIN = 46;
    
    //礼包
    public const int PAY_GIFT_BOX = 50;
	//商店
	public const int PAY_SHOP = 100;
	public const int PAY_SHOP_DOUBLE_COIN = 101;
    //扭蛋机
	public const int PAY_LOTTERY = 130;
    //宠物
    public const int PAY_PET = 140;
    /// <summary>
    /// Shares 140 with the PAY_PET base.
    /// </summary>
    public const int PAY_CALL_PET = 140;
    public const int PAY_PET_GIFT = 141;
    //技能效果
    public const int PAY_SKILL = 150;
    //模块
    public const int PAY_PET_MODULES = 170;
    /// <summary>
    /// Pet module band runs 170 to 220; codes 170 to 176 are assigned, all within it.
    /// </summary>
    public const int PAY_BUY_EGG_NORMAL = 170;
    public const int PAY_BUY_FOOD1 = 171;
    public const int PAY_BUY_FOOD2 = 172;
    public const int PAY_BUY_PET_NET = 173;
    public const int PAY_EVOLUE_PET = 174;
    public const int PAY_EVOLUE_PET_SUPER = 175;
    public const int PAY_BUY_EGG_Super = 176;
    public const int PAY_PET_MODULES_END = 220;
    
    #region level modules
    /// <summary>
    /// Level band 230 to 250: BuyPermanentPhysical sends 230 for coin and 231 otherwise, and
    /// OnPayResult accepts any code in the band.
    /// </summary>
    public const int PAY_GAME_LEVEL_MODULES = 230;
    public const int PAY_GAME_LEVEL_PHYSIC_COIN = 230;
    public const int PAY_GAME_LEVEL_PHYSIC_DIAMOND = 231;
    public const int PAY_GAME_LEVEL_MODULES_END = 250;
    #endregion
}
