/*
 * One level's push rule, loaded from config, that turns a level position into a PushMessage.
 * GetPushMessage takes a type from the before, success or fail fields, or a random one when
 * isRandom is set. It then checks that type against the list the player can still use and finally
 * swaps the target id when the current one is no longer a candidate. The helpers share the pm
 * field and write positionDes into it, so GetPushType and GetPushId expect GetPushMessage to have
 * created pm first.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ArmyAntTool;
using DG.Tweening;
using System.Security.Cryptography;
using UnityEngine;

public class PushItem
{
    public int levelId;
	public bool isRandom;
    public int beforePushType;
    public int successPushType;
    public int failPushType;
    public int roleId;
    public int levelDegree;
    public int propertyId;
    public int priceId;
    public string befroeDes;
    public string successDes;
    public string failDes;
	public string cardDes;

    /// <summary>
    /// This message is rebuilt on every GetPushMessage call. GetPushType and GetPushId overwrite
    /// its description when they switch the type or the id.
    /// </summary>
    private PushMessage pm;


    /// <summary>
    /// Position 0, 1 and 2 select the before, success and fail settings. Any other value leaves the
    /// type and description at their defaults unless isRandom replaces them. Returns null once no
    /// usable type remains.
    /// </summary>
    public PushMessage GetPushMessage(int position)
	{
		pm = new PushMessage();
		//请求是关前还是关后
        if(position == 0)
        {
            pm.pushType = (PushType)beforePushType;
            pm.positionDes = befroeDes;
        }
        else if(position == 1)
        {
            pm.pushType = (PushType)successPushType;
            pm.positionDes = successDes;
        }
        else if (position == 2)
        {
            pm.pushType = (PushType)failPushType;
            pm.positionDes = failDes;
        }

		//是否是随机类型
		if(isRandom)
		{
			//重新选择pushtype and position
			pm.pushType = GetPushType(-1);
			pm.positionDes = GetPositionDes(pm.pushType);
		}

		//判断是否满足，不满足直接返回null
		pm.itemIdOrDegree = GetItemID((int)pm.pushType);
		// Default means no push: either the config set it, or the random pick found an empty
		// eligible list.
		if(pm.pushType == PushType.Default)
		{
			return null;
		}

		//是否需要更改pushtype
		pm.pushType = GetPushType((int)pm.pushType);
		// The type is kept if it is still eligible and is otherwise replaced by a random eligible
		// one. Default here means nothing is eligible.
		if(pm.pushType == PushType.Default)
		{
			return null;
		}

		//是否需要更改id
		pm.itemIdOrDegree = GetPushId((int)pm.pushType, pm.itemIdOrDegree);

		// By this point GetPushId has replaced the id if it was not among the current candidates.
		return pm;
	}

    #region ramdom
    /// <summary>
    /// Fixed text for each eligible type; any other type, including Default, gives null.
    /// </summary>
    public string GetPositionDes(PushType type)
    {
        switch (type)
        {
            case PushType.DeviceReplace:
                return "奥特曼应该有属于自己的装备!";
            case PushType.RoleUnlock:
                return "你需要一个强力的奥特曼!";
            case PushType.DeviceUpgrade:
                return "升级神光棒，提升作战能力。";
            case PushType.RoleLevelUP:
                return "升级人物可大幅提升战斗力。";
            case PushType.WeaponUpgrade:
                return "升级武器，提升作战能力。";
            case PushType.WeaponReplace:
                return "奥特曼应该有属于自己的武器!";
            case PushType.VIP:
                return "VIP每天可领取大量奖励!";
            case PushType.PetReplace:
                return "主人我好喜欢你。";
            case PushType.PetEvolution:
                return "主人我好想要新衣服。";
            default:
                break;
        }
        return null;
    }

	//决定是否需要改作pushtype类型
	public PushType GetPushType(int pushType = -1)
	{
		// Returns Default when the player has no eligible type. With -1 it always picks a random
		// eligible type; otherwise it keeps the given type if that type is eligible. A random pick
		// also overwrites pm.positionDes, so pm must already exist.
		List<int> rType = GetRandomType();
		if(rType == null || rType.Count == 0)
		{
			return PushType.Default;
		}


		if(pushType != -1)
		{
			
			//如果包含，返回现在的type，不包含则从列表中重新选择
			if (rType.Contains(pushType))
			{
				return (PushType) pushType;
			}
			else
			{
				//从列表中选择一个
				int pos = UnityEngine.Random.Range(0, rType.Count);
				// Random.Range with int bounds excludes the upper bound, so pos is always a valid
				// index from 0 to Count-1.
				pm.positionDes = GetPositionDes((PushType)rType[pos]);
				return (PushType)rType[pos];
			}
		} else {

			//从列表中选择一个
			int pos = UnityEngine.Random.Range(0, rType.Count);
			pm.positionDes = GetPositionDes((PushType)rType[pos]);
			return (PushType)rType[pos];
		}
	}

	//返回满足条件的推送类型列表
	private List<int> GetRandomType()
	{
		// Builds the list afresh from the managers on each call, in a fixed order. For example,
		// with every role unlocked and the current role at max level, neither RoleUnlock nor
		// RoleLevelUP is added.
		List<int> types = new List<int>();

		//1:判断是否有角色可解锁
		if(RoleManager.instance.IsAllRoleUnlock() == false)
		{
			types.Add((int)PushType.RoleUnlock);
		}

		//2：判断是否拥有角色可升级
		if(RoleManager.instance.IsCruRoleMaxLevel()==false)
		{
			types.Add((int)PushType.RoleLevelUP);
		}

		//3，判断是否有神器可获得
		if(DeviceManager.instance.IsAllDeviceGot() == false)
		{
			types.Add((int)PushType.DeviceReplace);
		}

		//4,判断是否有神器可升级
		if(!DeviceManager.instance.IsCurDeviceMaxLevel() && DeviceManager.instance.IsGetCurrentDevice())
		{
			// DeviceUpgrade needs both a device below max level and ownership of the current
			// device.
			types.Add((int)PushType.DeviceUpgrade);
		}

		//5判断身上武器是否获得
		if(EquipManagerV2.instance.IsCurEquipEvolvable() && EquipManagerV2.instance.IsGetCurrentEquip())
		{
			types.Add((int)PushType.WeaponUpgrade);
		}

		//6,判断是否还有武器可获得
		if(!EquipManagerV2.instance.IsAllWeaponGot())
		{
			types.Add((int)PushType.WeaponReplace);
		}

		if (!PetManager.SharedPetManager().IsAllPetGot())
		{
			types.Add((int)PushType.PetReplace);
		}

		if (!PetManager.SharedPetManager().IsAllPetEvoleToMax())
		{
			types.Add((int)PushType.PetEvolution);
		}

		if (VipManager.instance.hasNextLevel())
		{
            types.Add((int)PushType.VIP);
        }

		return types;
	}

	//更改itemid
	public int GetPushId(int pushType, int itemid)
	{
		// Candidate ids per type are locked roles, devices, weapons or pets, pets not yet at max,
		// or one computed id for level-up, upgrades and VIP. A null or empty list keeps itemid.
		// Otherwise itemid is kept if it is a candidate, and if not, a random candidate is
		// returned and the description is reset.
		List<int> ids = new List<int>();
		switch(pushType)
		{
			case (int)PushType.RoleUnlock:
				ids = RoleManager.instance.GetLockedRoleIds();
				break;
			case (int)PushType.RoleLevelUP:
				ids.Add(GameDataManager.getCurrentRoleId());
				break;

			case (int)PushType.DeviceReplace:
				ids = DeviceManager.instance.GetLockedDeviceId();
				break;
			case (int)PushType.DeviceUpgrade:
				// A current role index of 2 gives 302. GetItemID builds the same offset from the
				// role id minus RoleStartId.
				ids.Add(300 + GameDataManager.getCurrentRoleIndex());
				break;
			case (int)PushType.WeaponUpgrade:
				ids.Add(850 + GameDataManager.getCurrentRoleIndex());
				break;
			case (int)PushType.WeaponReplace:
				ids = EquipManagerV2.instance.GetLockedEquipId();
                break;
            case (int)PushType.PetReplace:
				ids = PetManager.SharedPetManager().GetLockedIds();
				break;
            case (int)PushType.PetEvolution:
				ids = PetManager.SharedPetManager().GetUnMaxPetIds();
				break;
            case (int)PushType.VIP:
				ids.Add((int)ItemID.VIP);
				break;

                
			default:
				break;
		}

		if(ids == null || ids.Count == 0)
		{
			return itemid;
		}else {
			//如果包含itemid,返回
			if(ids.Contains(itemid))
			{
				return itemid;
			}

            //否则设置position des,且返回随机id
			pm.positionDes = GetPositionDes((PushType)pushType);
			int pos = UnityEngine.Random.Range(0, ids.Count);
			return ids[pos];
		}
	}

	/// <summary>
	/// Gives the starting id for a type before eligibility is checked. RoleUnlock uses the
	/// configured roleId, and device and weapon types offset the current role from RoleStartId by
	/// 300 or 850 (RoleStartId+3 gives 303 or 853). Types with no branch return 0.
	/// </summary>
	public int GetItemID(int pushType)
	{
		if (pushType == (int)PushType.RoleUnlock)
		{
			return roleId;
		}
		else if ((pushType == (int)PushType.RoleLevelUP))
		{
			return GameDataManager.getCurrentRoleId();
		}
		else if ((pushType == (int)PushType.DeviceReplace) ||
	      (pushType == (int)PushType.DeviceUpgrade))
		{
			int role = GameDataManager.getCurrentRoleId();
			return role - RoleManager.RoleStartId + 300;
		}
		else if ((pushType == (int)PushType.WeaponUpgrade) ||
	      (pushType == (int)PushType.WeaponReplace))
		{
			int role = GameDataManager.getCurrentRoleId();
			return role - RoleManager.RoleStartId + 850;
		}
		else if (pushType == (int)PushType.PetReplace)
		{
			// Scans GetPetCount ids from PetStartId and returns the first whose count is 0 or
			// less. If every pet is owned, the loop ends and 0 is returned.
			for (int i = PetManager.PetStartId; i < PetManager.PetStartId + PetManager.SharedPetManager().GetPetCount(); i++)
			{
				if (ItemManager.instance.GetItem(i).Count <= 0)
					return i;
			}
		}
		else if (pushType == (int)PushType.PetEvolution)
		{
			return GameDataManager.getCurrentPetId();
		}
		else if (pushType == (int)PushType.VIP)
		{
			return (int)ItemID.VIP;
		}
		return 0;
	}
    #endregion
}
