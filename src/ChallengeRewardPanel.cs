/*
 * Displays a challenge's rewards in one of three modes, each with its own container object. 预览
 * shows the main reward's name and 3D model plus the extra reward items; 获得主奖励 shows only the main
 * reward model; 获得额外奖励 lists only the extra items. Closing the 获得主奖励 mode grants the main reward
 * and reopens the panel in 获得额外奖励 mode, and closing that mode grants the extras and records the
 * level's reward state. Show must set slevelCfg and chType before initPage, because both initPage
 * and createModel read them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChallengeRewardPanel : MonoBehaviour {

	private const string Name = "ChallengeRewardPanel";
	
	private static ChallengeRewardPanel instance;

	public GameObject PrevObj;      //预览Game Object
	public GameObject ModelObj;     //展示模型Game Obejct
	public GameObject ItemsObj;     //展示物品Game Object

	public Text ModelNamePv;
	public Text ModelNameMd;

	public Transform RolePosPv;     //角色模型预览放置点
	public Transform PetPosPv;      //宠物模型预览放置点
	public Transform WeaponPosPV;   //武器模型预览放置点
	public Transform DevicePosPv;   //装备模型预览放置点

    public Transform RolePosMd;
    public Transform PetPosMd;
    public Transform WeaponPosMd;
    public Transform DevicePosMd;

	public Transform ExtraRewardsPv;//额外奖励物品预览放置点
	public Transform ExtraRewardsIm;//额外奖励物品放置点
    public GameObject RewardsPrefab;
    
    private SpecialLevelConfig slevelCfg;
    private ChallengeRewardType chType;
    
	public void Awake(){
		instance = this;
	}

    /// <summary>
    /// 挑战奖励三种显示状态
    /// </summary>
    /// <param name="cfg">挑战配置</param>
    /// <param name="rewardType">显示状态</param>
	public static void Show(SpecialLevelConfig cfg, ChallengeRewardType rewardType, int depth = 0){
		// The panel is opened at depth 600.
		UIManager.instance.ShowPanel (Name ,600);

        instance.slevelCfg = cfg;
        instance.chType = rewardType;

		instance.initPage();
	}

	public static void Hide(){
		UIManager.instance.HidePanel( Name , true);
	}
    
	private void initPage(){
		// All three containers are hidden first so that only the one for the current mode ends up
		// visible.
		PrevObj.SetActive (false);
		ModelObj.SetActive (false);
		ItemsObj.SetActive (false);

        switch (chType)
        {
            case ChallengeRewardType.预览:
                //主
                PrevObj.SetActive(true);
                ModelNamePv.text = ItemManager.instance.GetItem(slevelCfg.MainRewardId).name;
                createModel();
                //额外
                foreach (Item r in slevelCfg.GetExtraRewards())
                {
                    // In 预览 mode the extra items are shown through ChItemPref.Show with false; the
                    // 获得额外奖励 branch below passes true.
                    GameObject go = ExtraRewardsPv.AddChild(RewardsPrefab);
                    go.GetComponent<ChItemPref>().Show(r, false);
                }
               
                break;
            case ChallengeRewardType.获得主奖励:
                ModelObj.SetActive(true);
                ModelNameMd.text = ItemManager.instance.GetItem(slevelCfg.MainRewardId).name;

                createModel();
                break;
            case ChallengeRewardType.获得额外奖励:
                ItemsObj.SetActive(true);
             
                //额外
                foreach (Item r in slevelCfg.GetExtraRewards())
                {
                    GameObject go = ExtraRewardsIm.AddChild(RewardsPrefab);
                    go.GetComponent<ChItemPref>().Show(r, true);
                }
                               
                break;
            default:
                break;
        }        
	}

    /// <summary>
    /// 根据id实时性唯一模型
    /// </summary>
    /// <returns>实时模型</returns>
    private GameObject createModel()
    {
        int modelId = slevelCfg.MainRewardId;
        GameObject go = null;

        int roleModelStartId = RoleManager.RoleStartId;
        int roleModelOrigId = RoleManager.RoleStartId;
        int roleCount = RoleManager.instance.GetRoleCount();

        int weaponModelStartId = EquipManagerV2.instance.EquipStartId;
        int weaponCount = EquipManagerV2.instance.GetEquipCount();

        int petModelStartId = PetManager.PetStartId;
        int petCount = PetManager.SharedPetManager().GetPetCount();

        int deviceModelStartId = DeviceManager.instance.DeviceStartId;
        int deviceCount = DeviceManager.instance.DeviceCount;
        //角色模型
        if (modelId >= roleModelStartId && modelId < roleModelStartId + roleCount)
        {
            if (chType == ChallengeRewardType.预览)
            {
                go = RolePosPv.AddChild(RoleManager.instance.GetRoleModelWithWeapon(modelId));
            }
            else if (chType == ChallengeRewardType.获得主奖励)
            {
                go = RolePosMd.AddChild(RoleManager.instance.GetRoleModelWithWeapon(modelId));
            }
            //设置模型Layer
            go.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));
            //播放idle动画
            UIAnimatorControl animCtrl = go.GetComponent<UIAnimatorControl>();
            // The idle animation index is the id's offset inside the role range, so with a start
            // of 10 an id of 12 plays index 2.
            animCtrl.PlayIdle(modelId - roleModelOrigId);
        }//武器模型
        else if (modelId >= weaponModelStartId && modelId < weaponModelStartId + weaponCount)
        {
            if (chType == ChallengeRewardType.预览)
            {
                go = EquipManagerV2.instance.GetEquipModel(modelId, WeaponPosPV);
            }
            else if (chType == ChallengeRewardType.获得主奖励)
            {
                go = EquipManagerV2.instance.GetEquipModel(modelId, WeaponPosMd);
            }
            //武器自身模型参数调整
            go.GetComponent<UIWeaponModelController>().SetPars(false);
            //设置模型为UI层
            go.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));
        }//宠物模型
        else if (modelId >= petModelStartId && modelId < petModelStartId + petCount)
        {
            // The pet model is fetched before the mode is checked and then reparented to the
            // anchor for that mode.
            go = PetModelManager.SharedPetModelManager().GetPetModel(modelId, ModelType.UI);
            if (chType == ChallengeRewardType.预览)
            {
                go.transform.SetParentAndInit(PetPosPv);
            }
            else if (chType == ChallengeRewardType.获得主奖励)
            {

                go.transform.SetParentAndInit(PetPosMd);
            }
            //设置模型为UI层
            go.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));

            PetAnimsCtrl petCtrl = go.GetComponent<PetAnimsCtrl>();
            petCtrl.PlayUISelect(modelId, false);
        }//盟蛋模型
        else if (modelId >= deviceModelStartId && modelId < deviceModelStartId + deviceCount)
        {
            if (chType == ChallengeRewardType.预览)
            {
                go = DeviceManager.instance.GetDeviceModel(modelId, DevicePosPv);
            }
            else if (chType == ChallengeRewardType.获得主奖励)
            {
                go = DeviceManager.instance.GetDeviceModel(modelId, DevicePosMd);
            }
            //设置模型为UI层
            go.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));
        }
        else
        {
            // When no range matches, the error is logged and null is returned.
            HowinLog.Error("没有[MainRewardId = " + modelId + "]对应的模型!");
        }

        return go;
    }

	public void  OnClose()
	{
        switch (chType)
        {
            case ChallengeRewardType.预览:
                Hide();
                break;
            case ChallengeRewardType.获得主奖励:
                Item mrItem = ItemManager.instance.GetItem(slevelCfg.MainRewardId);
                // The main reward is added only while the player holds none of it, so an item
                // already owned is not granted a second time.
                if (mrItem.Count <= 0)
                {
                    ItemManager.instance.AddItem(slevelCfg.MainRewardId, 1);
                    UIManager.instance.showAlertTip(LanguageManager.GetString("恭喜你获得") + mrItem.name);
                }
               
                Hide();
                // Reopening with the same config switches to 获得额外奖励 mode, so closing the main
                // reward always leads on to the extras screen.
                Show(slevelCfg, ChallengeRewardType.获得额外奖励);
                break;
            case ChallengeRewardType.获得额外奖励:
                List<Item> extraRewards = slevelCfg.GetExtraRewards();
                string textStr = LanguageManager.GetString("恭喜你获得");
                foreach (Item r in extraRewards)
                {
                    // Each extra reward is added with its own count, and one line of count and
                    // name per item is appended to the tip text.
                    ItemManager.instance.AddItem(r.itemId, r.Count);
                    textStr = textStr + r.Count + r.name + "\n";
                }              

                UIManager.instance.showAlertTip(textStr);
                //设置挑战奖励状态
                ModelLevelManager.instance.SetSpeLvState(slevelCfg.ChId);

                Hide();
                break;

        }
	}

}
