/*
 * Singleton manager that loads per-role property configs from the "RolePropertysConfig" file and
 * finds a role's entry by id. Role 100's entry supplies the shared level and experience used
 * across the class. A one-key upgrade charges item 2 and then raises each unlocked property to the
 * role level in a timed coroutine; when that item is short, it buys a pack and retries. EndOneKey
 * stops that coroutine and applies the remaining levels at once, using the isOneKey and
 * oneKeyRoleId fields the coroutine sets. A context-menu command writes a generated sample config
 * under the same file name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理系统 普通属性培养管理器
/// </summary>
/// 
public class RolePropertyManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that awoke last; other code reaches the manager through it, so
    /// it is null until some Awake has run.
    /// </summary>
    public static RolePropertyManager instance;

    /// <summary>
    /// 当一键升级时升级货币不足时的变量(因为要借助回调函数中的角色id，所以必须要和回调中的参数个数一样吊格式也要一致)
    /// </summary>
    int buyRoleId;
    int buyPropertyId;
    PayPos buyProperPayPos;

    public List<RolePropertyConfig> roleProConfigs = new List<RolePropertyConfig>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 初始化管理器
    /// </summary>
    public void Initialize()
    {
        // Fills roleProConfigs by ref and registers OnCfgUpdateResult as the update callback; the
        // false flag matches the one CreateRolePropertyConfig passes when writing.
        FileUtil.loadConfig<List<RolePropertyConfig>>("RolePropertysConfig", ref roleProConfigs, OnCfgUpdateResult, false);
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        // Only this config name causes a reload; updates to any other config are ignored.
        if (cfgName == "RolePropertysConfig")
        {
            Initialize();
        }
    }

    /// <summary>
    /// 获取角色属性
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public RolePropertyConfig GetRoleProperty(int roleId)
    {
        // Linear scan that returns the first entry whose roleId matches; with no match it logs and
        // returns null, and the callers below use the result directly, so an unknown id ends in a
        // NullReferenceException.
        for (int i = 0; i < roleProConfigs.Count; i++)
        {
            if (roleProConfigs[i].roleId == roleId)
            {
                return roleProConfigs[i];
            }
        }
        Debug.LogError("can not find property " + roleId);
        return null;
    }

    /// <summary>
    /// 获取角色战力配置
    /// </summary>
    public FightValueConfig GetFightValueConfig(int roleId)
    {
        return RoleManager.instance.getRoleAttr(roleId).fightValue;
    }

    #region 系统联系
    /// <summary>
    /// 增加经验
    /// </summary>
    /// <param name="exNum"></param>
    public void AddExerperience(int exNum)
    {
        // Level and experience in these helpers always come from role 100's entry, whatever role
        // is being upgraded.
        GetRoleProperty(100).AddExperence(exNum);
    }

    /// <summary>
    /// 获取当前角色等级
    /// </summary>
    public int GetRoleLevel()
    {
        return GetRoleProperty(100).GetRoleLevel();
    }
    /// <summary>
    /// 角色经验
    /// </summary>
    /// <returns></returns>
    public int GetExperence()
    {
        return GetRoleProperty(100).Experience;
    }
    #endregion

    /// <summary>
    /// 是否满级
    /// </summary>
    /// <returns></returns>
    public bool IsRolePropertyMaxLevel(int roleId)
    {
        return GetRoleProperty(roleId).IsAllPropertyMaxLevel();
    }

    /// <summary>
    /// 升级属性
    /// </summary>
    /// <param name="propertyId"></param>
    public void UpgradeProperty(int roleId, int propertyId, PayPos pos)
    {
        RolePropertyPrefab.instance.OnUpgrade();
    }

    /// <summary>
    /// 货币不足时的回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="cid"></param>
    /// <param name="num"></param>
    public void OnLackOfCurrency(bool result, int cid, int num)
    {
        if (result)
        {
            UpgradeProperty(buyRoleId, buyPropertyId, buyProperPayPos);
        }
    }

    /// <summary>
    /// 获取到该角色未满级属性
    /// </summary>
    /// <returns></returns>
    public List<int> GetUnmaxProperty(int roleId)
    {
        return GetRoleProperty(roleId).GetUnMaxProperty();
    }

    /// <summary>
    /// 获取到预设物
    /// </summary>
    /// <param name="parentPos"></param>
    /// <returns></returns>
    public GameObject GetRolePropertyPrefab(Transform parentPos = null)
    {
        // The prefab is loaded from Resources on every call, and a new copy is instantiated each
        // time.
        GameObject prefab = Resources.Load("UI/RolePropertyPrefab") as GameObject;
        GameObject propertyGo = Instantiate(prefab);
        if (parentPos != null)
        {
            // After parenting, local scale, position and rotation are reset so the copy sits at
            // the parent's origin at unit scale.
            propertyGo.transform.parent = parentPos;
            propertyGo.transform.localScale = Vector3.one;
            propertyGo.transform.localPosition = Vector3.zero;
            propertyGo.transform.localRotation = Quaternion.identity;
        }
        return propertyGo;
    }

    /// <summary>
    /// 一键升级
    /// </summary>
    public bool OnekeyUpgradeProperty(int roleId, PayPos pos)
    {
        int rLevel = GetRoleLevel();
        RolePropertyConfig curRConfig = GetRoleProperty(roleId);
        // The pay intent is recorded before the price is computed, so it is logged even when the
        // method then returns false.
        LogSender.SaveIntentPayInfo(PayReason.OnKeyBarracksLevelUp, 1010, rLevel, roleId, pos, "");
        // Full price times the discount, truncated to int: a price of 1000 with a discount of 0.8
        // gives 800.
        int totalPrice = (int)(curRConfig.GetOneKeyUpgradePrice() * curRConfig.GetOneKeyDisCount());
        // Zero or less means there is nothing left to pay, so no upgrade starts and the caller
        // gets false.
        if (totalPrice <= 0)
        {
            return false;
        }
        if (ItemManager.instance.UseItem(2, totalPrice))
        {
            // Started by name so EndOneKey can stop it with StopCoroutine(string), which only
            // stops coroutines started through the string overload.
            StartCoroutine("SetOneKeyLevel", roleId);
        }
        else
        {
            // Picks the smallest pack of item 2 that covers the price: 12000 falls in the second
            // tier and buys 60000, and anything over 150000 buys 500000.
            int buyCount = 0;
            if (totalPrice <= 10000)
            {
                buyCount = 10000;
            }
            else if (totalPrice <= 60000)
            {
                buyCount = 60000;
            }
            else if (totalPrice <= 150000)
            {
                buyCount = 150000;
            }
            else
            {
                buyCount = 500000;
            }
            PaymentManager.instance.StartBuyItem(-1, 2, buyCount, (result, param1, param2) =>
            {
                if (result)
                {
                    // After a successful purchase, the whole method runs again, recomputing the
                    // price and retrying the payment.
                    OnekeyUpgradeProperty(roleId, pos);
                }

            });
        }
        // True means an upgrade started or a purchase was offered, not that any level has been
        // raised yet.
        return true;
    }

    IEnumerator SetOneKeyLevel(int roleId)
    {
        // These fields tell EndOneKey that a run is active and which role it must finish.
        isOneKey = true;
        oneKeyRoleId = roleId;
        int rLevel = GetRoleLevel();
        RolePropertyConfig curRConfig = GetRoleProperty(roleId);
        // Indices 0 to 4 are walked in order; a property whose unlock level, asked for with level
        // -1, is above the role level is skipped.
        for (int i = 0; i < 5; i++)
        {
            if (rLevel < curRConfig.GetRoleProperty(i, -1).unlockLevel)
            {
                continue;
            }
            int curCount = curRConfig.GetPropertyLevel(i);
            // Each step, from the next level up to the role level, adds price count times
            // upgradeCount to fight value, sets the new level, then waits 0.38 s: going from level
            // 3 to level 6 takes three steps and about 1.14 s.
            for (int j = (curCount + 1); j <= rLevel; j++)
            {
                var proper = curRConfig.GetRoleProperty(i, j);
                var oItem = proper.GetPriceItem();
                curRConfig.AddFightValue(oItem.Count * proper.upgradeCount);
                curRConfig.SetPropertyLevel(i, j);
                yield return new WaitForSeconds(0.38f);
            }
        }
        isOneKey = false;

    }

    /// <summary>
    /// 用于对已经停止的协程进行判断
    /// </summary>
    bool isOneKey = false;
    /// <summary>
    /// 用于对已经停止的协程进行分析是否要赋予新等级
    /// </summary>
    int oneKeyRoleId = 0;

    /// <summary>
    /// 结束一键升级
    /// </summary>
    public void EndOneKey()
    {
        // With no active run, there is nothing to stop or finish.
        if (!isOneKey)
        {
            return;
        }
        StopCoroutine("SetOneKeyLevel");
        int rLevel = GetRoleLevel();
        RolePropertyConfig curRConfig = GetRoleProperty(oneKeyRoleId);
        for (int i = 0; i < 5; i++)
        {
            if (rLevel < curRConfig.GetRoleProperty(i, -1).unlockLevel)
            {
                continue;
            }
            // Same loop as SetOneKeyLevel without the wait; it starts from the level
            // GetPropertyLevel reports at this moment, after the stopped coroutine's last step.
            int curCount = curRConfig.GetPropertyLevel(i);
            for (int j = (curCount + 1); j <= rLevel; j++)
            {
                var proper = curRConfig.GetRoleProperty(i, j);
                var oItem = proper.GetPriceItem();
                curRConfig.AddFightValue(oItem.Count * proper.upgradeCount);
                curRConfig.SetPropertyLevel(i, j);
            }
        }
        isOneKey = false;
    }

    /// <summary>
    /// 创建角色属性文件
    /// </summary>
    [ContextMenu("创建人物属性配置文件")]
    public void CreateRolePropertyConfig()
    {
        List<RolePropertyConfig> rConfig = new List<RolePropertyConfig>();
        // Builds six roles with ids counting up from RoleManager.RoleStartId, each with thirty
        // levels.
        for (int i = 0; i < 6; i++)
        {
            RolePropertyConfig roleConfig = new RolePropertyConfig();
            roleConfig.roleId = RoleManager.RoleStartId + i;
            List<LevelPropertyConfig> pConfig = new List<LevelPropertyConfig>();
            for (int j = 0; j < 30; j++)
            {
                LevelPropertyConfig myNodeConfig = new LevelPropertyConfig();
                myNodeConfig.level = j + 1;
                myNodeConfig.attackValue = j + 100;
                // Prices take the form item_amount: level 1 costs "2_100" and level 30 costs
                // "2_3000".
                myNodeConfig.attackPrice = 2 + "_" + ((j + 1) * 100);
                myNodeConfig.coinAddition = j * 0.005f + 0.1f;
                myNodeConfig.coinAdditionPrice = 2 + "_" + ((j + 1) * 100);
                myNodeConfig.critDemage = j * 0.01f + 2;
                myNodeConfig.critDemagePrice = 2 + "_" + ((j + 1) * 100);
                myNodeConfig.critRate = j * 0.005f + 0.07f;
                myNodeConfig.critRatePrice = 2 + "_" + ((j + 1) * 100);
                myNodeConfig.experence = j * 100 + 1000;
                myNodeConfig.propDuration = j * 0.002f + 0.08f;
                myNodeConfig.propDurationPrice = 2 + "_" + ((j + 1) * 100);
                // Integer division: levels 1-10 give 1, levels 11-20 give 2 and levels 21-30 give
                // 3.
                myNodeConfig.upgradeCount = 1 + j / 10;
                pConfig.Add(myNodeConfig);
            }
            roleConfig.pConfigs = pConfig;
            PropertyUnlockLevel unlockLevels = new PropertyUnlockLevel();
            unlockLevels.attackUnlockLevel = 0;
            unlockLevels.coinAdditionUnlockLevel = 10;
            unlockLevels.critDemageUnlockLevel = 5;
            unlockLevels.critRateUnlockLevel = 5;
            unlockLevels.propDuratuonUnlockLevel = 20;

            roleConfig.unLevel = unlockLevels;
            rConfig.Add(roleConfig);
        }
        // Written under the same name Initialize loads, so the next load picks up this list.
        FileUtil.writeConfigToFile<List<RolePropertyConfig>>("RolePropertysConfig", rConfig, false);
    }

}
