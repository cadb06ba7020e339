/*
 * Holds the per-level push rules loaded from the "PushItemConfig" config and hands out push
 * messages. GetPushMessage finds the first rule for the level id and lets that rule build the
 * message. The class also has its own int version of the eligible-type check and two context-menu
 * actions that write the config file. Awake sets the static instance, so only the most recently
 * awoken copy is reachable.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ArmyAntTool;
using DG.Tweening;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;
using Random = UnityEngine.Random;

public class UIPushManager : MonoBehaviour
{
	public static UIPushManager instance;
	public List<PushItem> pItems = new List<PushItem>();
	
	void Awake()
	{
		instance = this;
	}

	public void Initialize()
	{
		// Fills pItems by ref. The callback reloads by calling Initialize again whenever it
		// reports this config by name.
		FileUtil.loadConfig<List<PushItem>>("PushItemConfig", ref pItems, OnCfgUpdateResult);
	}
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "PushItemConfig")
        {
			Initialize();
        }
    }
    public PushMessage GetPushMessage(int levelID, int position)
	{
        //根据关卡id查找推送配置  
		PushItem item = GetItem(levelID);

        if (item == null)
			return null;

        //生成推送配置
		return item.GetPushMessage(position);
	}

	/// <summary>
	/// Returns -1 when nothing is eligible, the given type when it is eligible, and a random
	/// eligible type when the given type is not eligible. The default argument -1 with eligible
	/// types returns 0, since only the -2 route picks at random.
	/// </summary>
	public int GetPushType(int pushType = -1)
	{
		List<int> rType = GetRandomType();
		if (rType == null || rType.Count == 0)
		{
			return -1;
		}

		if (pushType != -1)
		{
			//如果包含，返回现在的type，不包含且说明需要更改id，转到-2检测
			if (rType.Contains(pushType))
			{
				return pushType;
			}
			else
			{
				// Sends a type that is no longer eligible into the random pick below.
				pushType = -2;
			}
		}

		if (pushType == -2)
		{
			//从列表中选择一个
			int pos = Random.Range(0, rType.Count);
			return rType[pos];
		}
        return 0;
	}


	//返回满足条件的推送类型列表
	private List<int> GetRandomType()
	{
		// Uses the same checks in the same order as PushItem.GetRandomType.
		List<int> types = new List<int>();

		//1:判断是否有角色可解锁
		if (RoleManager.instance.IsAllRoleUnlock() == false)
		{
			types.Add((int)PushType.RoleUnlock);
		}

		//2：判断是否拥有角色可升级
		if (RoleManager.instance.IsCruRoleMaxLevel() == false)
		{
			types.Add((int)PushType.RoleLevelUP);
		}

		//3，判断是否有神器可获得
		if (DeviceManager.instance.IsAllDeviceGot() == false)
		{
			types.Add((int)PushType.DeviceReplace);
		}

		//4,判断是否有神器可升级
		if (!DeviceManager.instance.IsCurDeviceMaxLevel() && DeviceManager.instance.IsGetCurrentDevice())
		{
			types.Add((int)PushType.DeviceUpgrade);
		}

		//5判断身上武器是否获得
		if (EquipManagerV2.instance.IsCurEquipEvolvable() && EquipManagerV2.instance.IsGetCurrentEquip())
		{
			types.Add((int)PushType.WeaponUpgrade);
		}

		//6,判断是否还有武器可获得
		if (!EquipManagerV2.instance.IsAllWeaponGot())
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

	/// <summary>
	/// Linear search: with duplicate level ids only the first rule is used, and an unknown level
	/// returns null.
	/// </summary>
	private PushItem GetItem(int levelId)
	{
		for(int i = 0; i < pItems.Count; ++i)
		{
			if(pItems[i].levelId == levelId)
			{
				return pItems[i];
			}
		}
		return null;
	}

	[ContextMenu("创造推送配置文件")]
	public void CreatePushConfig()
	{
		List<PushItem> configList = new List<PushItem>();
		// Builds ten sample rules for levels 1-10. Int Random.Range excludes its upper bound, so
		// beforePushType is 0-5, successPushType 101-102, failPushType 201-205 and roleId 101-105.
		for (int i = 0; i < 10; i++)
		{
			PushItem item = new PushItem();
			item.levelId = i + 1;
			item.beforePushType = UnityEngine.Random.Range(0, 6);
			item.successPushType = UnityEngine.Random.Range(101, 103);
			item.failPushType = UnityEngine.Random.Range(201, 206);
			item.roleId = UnityEngine.Random.Range(101, 106);
			item.levelDegree = 2;
			item.befroeDes = "这是第" + (i + 1) + "关的关前推送";
			item.successDes = "这是第" + (i + 1) + "关的胜利推送";
			item.failDes = "这是第" + (i + 1) + "关的失败推送";

			configList.Add(item);
		}
		FileUtil.writeConfigToFile("PushItemConfig", configList);
	}

	[ContextMenu("改变配置文件")]
	public void CreateConfigBy()
	{
		// Edits the loaded pItems in place, since this is the same list reference. Every rule is
		// forced to non-random with a fixed card text and priceId 15, then the file is written.
		List<PushItem> configList = pItems;
		for (int j = 0; j < configList.Count; j++)
		{
			configList[j].isRandom = false;
			configList[j].cardDes = "关卡难度降低";
			configList[j].priceId = 15;
		}
		FileUtil.writeConfigToFile("PushItemConfig", configList);
	}
}
