/*
 * Shows a per-level sales offer for one role, device, weapon, pet or VIP level and carries out the
 * purchase. Init looks up the push message for the current level and slot, picks the pay position,
 * and either shows the empty placeholder or calls ShowPushItemUI. That method resolves the item,
 * builds a preview through DemoSceneManager's PrevBox, schedules a voice clip, then refreshes
 * price and button. OnPushBuyClick sends the stored item and price ID to PayTools or the matching
 * manager by push type. Event listeners react to upgrades and unlocks of the shown item by
 * alerting, then hiding the button or rebuilding the offer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CommonPushPanel : MonoBehaviour
{
    public Transform rolePos;
    public Transform armorPos;
    public Transform weaponPos;
    public Transform cardPos;
    GameObject    pushModel;
	/// <summary>
	/// Price widget, filled by RefreshPrice from the price config selected for the current push
	/// type.
	/// </summary>
	public PriceItem pushPrce;
	/// <summary>
	/// Item ID of the offer, copied from pushMessage.itemIdOrDegree in ShowPushItemUI; every event
	/// handler compares incoming IDs against it.
	/// </summary>
	int pushItemId;
	Item pushItem;
	int roleId;
	/// <summary>
	/// Price config ID chosen by GetPriceID; OnPushBuyClick passes it to PayTools, so RefreshPrice
	/// must have run before a click.
	/// </summary>
	int pushPricericeId;
	/// <summary>
	/// Slot index given to Init; it selects the pay position and is written first in the page log.
	/// </summary>
	int _pushPos;
	PushMessage pushMessage;
	public GameObject buyButton;
	public Text btnText;
	public Text PushDesText;
	
	public Image nowQuality;
	public Image nextQuality;
	public GameObject upgradeRoleTip;
	public GameObject weaponQuality;
	public Text upgradeEquipText;
	
	public GameObject pushObj;
	public GameObject emptyObj;
	public GameObject prevWindow;
    public GameObject VIPShowObj;
    public Text VIPName;
    public Text[] vipAttributes;

	/// <summary>
	/// Pay position for every purchase from this panel: UnlockWeaponBattle_1 for slot 0,
	/// UnlockWeaponBattle_2 for any other slot.
	/// </summary>
	PayPos mPagePos;

	/// <summary>
	/// Delays in seconds before each category's voice clip, indexed by the item's offset from that
	/// category's start ID, so each array needs an entry for every item that can be offered.
	/// </summary>
	public float[] shenggaungbangWaitTime;
	public float[] petWaitTime;
	public float[] weaponWaitTime;
	public float[] roleWaitTime;
    public float[] vipWaitTime;

    /// <summary>
    /// Listeners stay registered while the object is disabled, so each handler checks activeSelf
    /// itself; OnDestroy removes the same four pairs.
    /// </summary>
    void Awake()
	{
		GameEventDispatcher.addListener ("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.addListener ("ItemCountChangeEvent", OnItemUnlockEvent);
		GameEventDispatcher.addListener ("PetUpgradeChangeEventTag", PetUpgradeCountChangeEvent);
		GameEventDispatcher.addListener ("EquipUpgradeEvent", OnEquipUpCountChange);
	}
	void OnDestroy()
	{
		GameEventDispatcher.removeListener ("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.removeListener ("ItemCountChangeEvent", OnItemUnlockEvent);
		GameEventDispatcher.removeListener ("PetUpgradeChangeEventTag", PetUpgradeCountChangeEvent);
		GameEventDispatcher.removeListener ("EquipUpgradeEvent", OnEquipUpCountChange);
	}
	public void OnItemUpgradeEvent(object sender,GameEvent  evt )
    {
        if (!gameObject.activeSelf)
            return;
        // The cast assumes only ItemUpgradeEvent instances are raised under this event name.
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        int itemId = (int)e.itemId;
        if (itemId == pushItemId) {
            // VIP offers refresh the attribute list for the reached level and hide the button once
            // no higher level exists.
            if (pushItemId == (int)ItemID.VIP) {
            	int level = VipManager.instance.getVipLevel();
            	string vipName = VipManager.instance.getVIPNameByLevel(level);
            	refreshVIPMsg(level);
				UIManager.instance.showAlertTip(LanguageManager.GetString("已升级为") + vipName);
                if (!VipManager.instance.hasNextLevel())
                {
                	buyButton.SetActive(false);
                }
            } else if(pushItem.tag == "role"){
                UIManager.instance.showAlertTip(pushItem.name + LanguageManager.GetString("变得更强大了"));
                if (RoleManager.instance.GetRoleLevel(pushItemId) >= RoleManager.instance.GetRoleMaxLevel()) {
                	buyButton.SetActive(false);
                	upgradeRoleTip.SetActive(false);
                }
			}else if(pushItem.tag == "device"){
				// The device level is read again from ItemManager rather than from the stored
				// pushItem.
				if (ItemManager.instance.GetItem(pushItemId).Level >= DeviceManager.instance.DeviceMaxLevel) {
					UIManager.instance.showAlertTip(pushItem.name + LanguageManager.GetString("已满级"));
					buyButton.SetActive(false);
					upgradeEquipText.gameObject.SetActive(false);
				}
            }
        }
    }
    public void PetUpgradeCountChangeEvent(object sender, GameEvent evt)
    {
		if (!gameObject.activeSelf)
			return;
		PetUpgradeChangeEvent e = (PetUpgradeChangeEvent)evt;
		int petId = e.petId;
		if(petId == pushItemId){
			UIManager.instance.showAlertTip(pushItem.name + LanguageManager.GetString("已进化"));
			// A pet that can still evolve gets its preview reset and the whole offer rebuilt for
			// the next stage, including model, voice, price and button; otherwise only the button
			// is hidden.
			if(!PetManager.SharedPetManager().IsPetEvolvable(pushItemId)){
				buyButton.SetActive(false);
			}else{
				DemoSceneManager.instance.PrevBox.Reset();
				ShowPushItemUI();
			}
		}
    }
    public void OnEquipUpCountChange(object sender, GameEvent evt)
    {
    	if(!gameObject.activeSelf)
    		return;
    	EquipUpgradeEvent e = (EquipUpgradeEvent)evt;
    	int equipId = e.equipId;
    	if(equipId == pushItemId){
			UIManager.instance.showAlertTip(pushItem.name + LanguageManager.GetString("已进化"));
			// Same pattern as the pet handler, with the equipment manager deciding whether another
			// evolution is offered.
			if(!EquipManagerV2.instance.IsEquipEvolvable(pushItemId)){
				buyButton.SetActive(false);
			} else  {
				DemoSceneManager.instance.PrevBox.Reset();
				ShowPushItemUI();
			}
    	}
    }
    public void OnItemUnlockEvent(object sender,GameEvent  evt )
    {
        if (!gameObject.activeSelf)
            return;
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        ItemID id = e.itemId;
        // The changed item is looked up so its ID can be compared as an int with pushItemId.
        Item changedItem = ItemManager.instance.GetItem(id);
        if (changedItem.itemId == pushItemId)
        {
            // Any count change of the offered item hides the button, treating the item as
            // obtained.
            buyButton.SetActive(false);
            switch (id)
            {
                case ItemID.VIP://模型展示面板不加提示
                // VIP, Gold and Cash all share this empty branch, so only other items get the
                // congratulation tip.
                case ItemID.Gold:
                case ItemID.Cash:
                    break;
                default:
                    UIManager.instance.showAlertTip(LanguageManager.GetString("恭喜你获得") + changedItem.name);
                    break;
            }
        }
    }
	/// <summary>
	/// Sets pushMessage, _pushPos and mPagePos, which ShowPushItemUI, the buy click and the event
	/// handlers all read, so it must run first.
	/// </summary>
	public void Init(int pushPos)
	{
		_pushPos = pushPos;
		pushMessage = ModelLevelUIController.ModelLevelImpl.GetPushMessage(ModelLevelManager.instance.CurLevelID,pushPos);
		if(pushPos == 0){
			mPagePos = PayPos.UnlockWeaponBattle_1;
		}else{
			mPagePos = PayPos.UnlockWeaponBattle_2;
		}
		//关闭情况：当前关没有推送配置
		if(pushMessage!= null )
		{
			// With a message, the offer view is shown and the VIP view starts hidden until
			// CreateVIPModel turns it on.
			pushObj.SetActive(true);
            VIPShowObj.SetActive(false);
			emptyObj.SetActive(false);
		    ShowPushItemUI();
		}
		else
		{
			// Without a message only these two objects are toggled; the other offer fields keep
			// their previous values.
			pushObj.SetActive(false);
			emptyObj.SetActive(true);
		}
	}
	/// <summary>
	/// Called by Init and again by the evolve handlers, which rebuild the whole offer after each
	/// stage.
	/// </summary>
	public void ShowPushItemUI()
	{
		pushItemId = pushMessage.itemIdOrDegree;
		roleId = GameDataManager.getCurrentRoleId();
		pushItem = ItemManager.instance.GetItem(pushItemId); 
		
		//处理预览部份
		if (pushModel != null)
		{
			// Removes the previous preview object if one is held.
			Destroy(pushModel);
		}
		if(pushMessage == null)
			return;
		// Each pair of unlock and upgrade types shares one preview builder and one sound group.
		switch(pushMessage.pushType)
		{
			case PushType.Role_UnlockRole:
			case PushType.Role_UpgradePush:
                CreateRoleModel();
                // Clip index and delay both use the offset from the category start: with start 100
                // and item 102, offset 2 plays clip 2 after roleWaitTime[2] seconds.
                StartCoroutine(PlayAudio("选人音效组",pushItemId - RoleManager.RoleStartId ,roleWaitTime[pushItemId-RoleManager.RoleStartId]));
                break;
            case PushType.Device_UnlockDevice:
			case PushType.Device_UpgradePush:
                CreateEquipModel();
                StartCoroutine(PlayAudio("神光棒技能音效组", (pushItemId - DeviceManager.instance.DeviceStartId), shenggaungbangWaitTime[pushItemId - DeviceManager.instance.DeviceStartId]));
                break;
            case PushType.Weapon_UnlockWeapon:
            case PushType.Weapon_UpgradePush:
                CreateWeaponModel();
                StartCoroutine(PlayAudio("武器音效组",(pushItemId - EquipManagerV2.instance.EquipStartId),weaponWaitTime[pushItemId - EquipManagerV2.instance.EquipStartId]));
				break;
			case PushType.Develop_VIPPush:
				CreateVIPModel();
				// VIP offsets are taken from ItemID.VIP itself, so an item equal to that ID uses
				// offset 0 and vipWaitTime[0].
				StartCoroutine(PlayAudio("VIP推送音效",(pushItemId - (int)ItemID.VIP), vipWaitTime[pushItemId - (int)ItemID.VIP]));
				break;
			case PushType.Pet_UnlockPet:

            case PushType.Pet_UpgradePush:
           		CreatePetModel();
                StartCoroutine(PlayAudio("宠物技能音效组",pushItemId - PetManager.PetStartId,petWaitTime[pushItemId - PetManager.PetStartId]));     
            	break;
		}
        // Price and button come last because both read pushItemId and pushItem set at the top of
        // this method.
        RefreshPrice();
        RefreshBtnAndLabel();
	}

    /// <summary>
    /// Coroutine that waits the given seconds, then plays the indexed clip of the named group
    /// through MusicManager.PlayOneShotUI.
    /// </summary>
    IEnumerator PlayAudio(string voice,int index,float time)
    {
        yield return new WaitForSeconds(time);
        MusicManager.PlayOneShotUI(voice, false, index);
    }

    /// <summary>
    /// Shows the role when the ID lies in the range from RoleStartId up to, but not including,
    /// RoleStartId plus the role count; any other ID falls back to checkModel.
    /// </summary>
    void CreateRoleModel()
    {
        prevWindow.SetActive(true);
        //创建 选择英雄 模型
        int start = RoleManager.RoleStartId;
        int count = RoleManager.instance.GetRoleCount();
        if (pushItemId >= start && pushItemId < start + count)
            DemoSceneManager.instance.PrevBox.ShowRole(pushItemId);
        else
            checkModel();
    }
    /// <summary>
    /// Same range test against the device start ID and device count.
    /// </summary>
    void CreateEquipModel()
    {
        prevWindow.SetActive(true);
        //创建 神光棒 模型
        int start = DeviceManager.instance.DeviceStartId;
        int count = DeviceManager.instance.DeviceCount;
        if (pushItemId >= start && pushItemId < start + count)
            DemoSceneManager.instance.PrevBox.ShowDevice(pushItemId);
        else
            checkModel();
    }
    /// <summary>
    /// Same range test against the equipment start ID and equipment count.
    /// </summary>
    void CreateWeaponModel()
    {
        prevWindow.SetActive(true);
        //创建 武器 模型
        int start = EquipManagerV2.instance.EquipStartId;
        int count = EquipManagerV2.instance.GetEquipCount();
        if (pushItemId >= start && pushItemId < start + count)
            DemoSceneManager.instance.PrevBox.ShowWeapon(pushItemId);
        else
            checkModel();
    }
    /// <summary>
    /// Same range test against the pet start ID and pet count.
    /// </summary>
    void CreatePetModel()
    {
        prevWindow.SetActive(true);
        //创建 宠物 模型
        int start = PetManager.PetStartId;
        int count = PetManager.SharedPetManager().GetPetCount();
        if (pushItemId >= start && pushItemId < start + count)
            DemoSceneManager.instance.PrevBox.ShowPet(pushItemId);
        else
            checkModel();
    }

    /// <summary>
    /// Hides the 3D preview and shows the VIP panel for the next level, capped at 3: current level
    /// 0 shows 1, current level 3 still shows 3.
    /// </summary>
    void CreateVIPModel()
    {
        prevWindow.SetActive(false);
        VIPShowObj.SetActive(true);
        int level = VipManager.instance.getVipLevel() + 1;
        //判断VIP等级
        if (level > 3)
            level = 3;
		refreshVIPMsg(level);
	}
	
    /// <summary>
    /// Fills the fixed Text slots from the level's message list and hides the rest; with five slots
    /// and three messages, slots 3 and 4 are hidden.
    /// </summary>
    void refreshVIPMsg(int vipLevel) {
        VIPPanelShowMessage message = VipManager.instance.getVIPShowMessage(vipLevel);
        //从消息这里显示内容
        for (int i = 0; i < vipAttributes.Length; i++)
        {
            Text tx = vipAttributes[i];
            if (i >= message.showMessages.Count)
            {
                tx.gameObject.SetActive(false);
            }
            else
            {
                tx.gameObject.SetActive(true);
                tx.text = message.showMessages[i];
            }
        }
        VIPName.text = message.levelName;
    }

    //物品离开ui，重新预览模型
    void checkModel()
    {
        // Ranges are tested in order role, weapon, pet, device, so the first matching category
        // wins; with no match only an error is logged and the preview box is left untouched.
        int startbuyRole = RoleManager.RoleStartId;//选择角色
        int countRole = RoleManager.instance.GetRoleCount();
        int startWeapon = EquipManagerV2.instance.EquipStartId; //武器
        int countWeapon = EquipManagerV2.instance.GetEquipCount();
        int startPet = PetManager.PetStartId;//宠物
        int countPet = PetManager.SharedPetManager().GetPetCount();
        int startDevice = DeviceManager.instance.DeviceStartId; //设备 神光棒
        int countDevice = DeviceManager.instance.DeviceCount;

        if (pushItemId >= startbuyRole && pushItemId < startbuyRole + countRole)
        {
            DemoSceneManager.instance.PrevBox.ShowRole(pushItemId);
        }
        else if (pushItemId >= startWeapon && pushItemId < startWeapon + countWeapon)
        {
            DemoSceneManager.instance.PrevBox.ShowWeapon(pushItemId);
        }
        else if (pushItemId >= startPet && pushItemId < startPet + countPet)
        {
            DemoSceneManager.instance.PrevBox.ShowPet(pushItemId);
        }
        else if (pushItemId >= startDevice && pushItemId < startDevice + countDevice)
        {
            DemoSceneManager.instance.PrevBox.ShowDevice(pushItemId);
        }
        else
        {
            HowinLog.Error("没有[pushItemId = "+pushItemId+"]对应的模型!");
        }
    }
	 

	//刷新价格展示
	public void RefreshPrice()
	{
		pushPricericeId = GetPriceID();
		// The widget is shown even when no ID is found; Refresh is then skipped, so it keeps
		// whatever it displayed before.
		pushPrce.gameObject.SetActive(true);
		// Only IDs of 0 or more are looked up.
		if(pushPricericeId > -1)
		{
			PayPrice payPrice = PayTools.GetPrice(pushPricericeId);
			pushPrce.Refresh(payPrice);
		}
		else
		{
			HowinLog.Log("没有找到对应价格");
		}
	}
	/// <summary>
	/// Unlock types use the item's unlock pay config, upgrade types the one-key upgrade or evolve
	/// price, VIP the next-level price; push types not listed return 0.
	/// </summary>
	public int GetPriceID()
	{
		switch(pushMessage.pushType)
        {
            //角色解锁价格ID
            case PushType.Role_UnlockRole:
					return RoleManager.instance.getRoleAttr(pushItemId).unlockPayConfigId;
            case PushType.Role_UpgradePush:
                    return RoleManager.instance.getRoleAttr(pushItemId).oneKeyUpgradePrice;
            //设备解锁价格ID
            case PushType.Device_UnlockDevice:
            		return DeviceManager.instance.GetDeviceConfig(pushItemId).payConfigId;
            //设备满级解锁价格ID
            case PushType.Device_UpgradePush:
					return DeviceManager.instance.GetDeviceConfig(pushItemId).OneKeyPriceID; 
			//武器解锁价格ID
            case PushType.Weapon_UnlockWeapon:
            		return EquipManagerV2.instance.GetEquipConfig(pushItemId).payConfigId;
            //武器满级解锁价格ID
            case PushType.Weapon_UpgradePush:
					return EquipManagerV2.instance.GetEquipAttribute(pushItemId).GetEvoPriceId();
			case PushType.Develop_VIPPush:
					return VipManager.instance.GetVipUpgradePrice();
			case PushType.Pet_UnlockPet:
            		return PetManager.SharedPetManager().GetPetAttribute(pushItemId).m_Config.payConfigId;
			case PushType.Pet_UpgradePush:
					return PetManager.SharedPetManager().GetPetAttribute(pushItemId).GetOneKeyEvoPrice();
		}
		return 0;
	}
	
	private void RefreshBtnAndLabel()
	{
		// Starts from a default state, with the button on and all tips off, before each push type
		// adjusts it, so leftovers from a previous offer are cleared.
		buyButton.SetActive(true);
		upgradeRoleTip.SetActive(false);
		upgradeEquipText.gameObject.SetActive(false);
		weaponQuality.SetActive(false);
		PushDesText.text =  ItemManager.instance.GetItem(pushItemId).name;
		switch(pushMessage.pushType)
		{
			case PushType.Role_UnlockRole:
			case PushType.Device_UnlockDevice:
			case PushType.Weapon_UnlockWeapon:
			case PushType.Pet_UnlockPet:
				btnText.text = LanguageManager.GetString(ButtonText.buyButtonText);
				break;
			case PushType.Role_UpgradePush:
				// Role offers stay buyable below max level; at max the button is hidden.
				if (pushItem.Level < RoleManager.instance.GetRoleMaxLevel())
                {
					upgradeRoleTip.SetActive(false);
					btnText.text = LanguageManager.GetString(ButtonText.OneKeyUpgradeRole);
				}
				else
                {
					buyButton.SetActive(false);
				}
                break;
            case PushType.Device_UpgradePush:
				if (!DeviceManager.instance.IsDeviceMaxLevel(pushItemId))
                {
					upgradeEquipText.gameObject.SetActive(false);
					btnText.text = LanguageManager.GetString(ButtonText.OneKeyUpgradeEquipMent);
				}
				else
                {
					buyButton.SetActive(false);
				}
				break;
			case PushType.Weapon_UpgradePush:
				// Weapons are judged by whether they can still evolve, not by level.
				if(EquipManagerV2.instance.IsEquipEvolvable(pushItemId))
				{
					weaponQuality.SetActive(false);
                    ImageUtil.SetSprite(nowQuality, "");
                    ImageUtil.SetSprite(nextQuality, "");
					btnText.text = LanguageManager.GetString(ButtonText.OneKeyUpgradeWeapon);
				}
				else
				{
					buyButton.SetActive(false);
				}
				break;
			case PushType.Pet_UpgradePush:
				PetAttribute attriButy= PetManager.SharedPetManager().GetPetAttribute(pushItemId);
				// Pets hide the button once their evolution level reaches the maximum.
				if(attriButy.m_EvoLevel>=attriButy.GetMaxEvoLevel())
				{
					buyButton.SetActive(false);
				}else{
					btnText.text = LanguageManager.GetString(ButtonText.OneKeyUpgradePet);
				}
				break;
			case PushType.Develop_VIPPush:
				btnText.text = LanguageManager.GetString(ButtonText.buyButtonText);
				// The VIP button shows only while a next level exists.
				buyButton.SetActive(VipManager.instance.hasNextLevel());
				break;
		}
	}
	
	/// <summary>
	/// Uses pushMessage, pushItemId and pushPricericeId, so Init and ShowPushItemUI must have run.
	/// The page log detail joins slot, push type number and item ID with underscores; slot 1, type
	/// 3 and item 205 give 1_3_205.
	/// </summary>
	public void OnPushBuyClick()
	{
		//发送日志
        AldeniaManager.instance.logSender.SendPageLog(false,"推送界面","" +_pushPos + "_"+(int)pushMessage.pushType +"_"+ pushItemId,"");
		MusicManager.instance.PlayBtnClick();
		switch(pushMessage.pushType)
		{
			case PushType.Role_UnlockRole:
				// Only role unlocks pass a completion callback to PayTools.
				PayTools.BuyItem(pushItemId,pushPricericeId,1,mPagePos,OnBuyRoleResult);
				break;
			case PushType.Device_UnlockDevice:
				PayTools.BuyItem(pushItemId,pushPricericeId,1,mPagePos);
				break;
			case PushType.Role_UpgradePush:
                // Role and device upgrades treat level 5 as full and buy the item straight to
                // level 5, recording the payment intent first.
                if (pushItem.Level >= 5) {
                    UIManager.instance.showAlertTip(LanguageManager.GetString("已满级"));
                } else {
					LogSender.SaveIntentPayInfo(PayReason.PushPackageLevelUp, pushItemId,5, -1, mPagePos,"");
                    PayTools.UpgradeMaxLevel(pushItemId, 5, pushPricericeId,mPagePos, UpgradeMaxResult);
                }
                break;
            case PushType.Device_UpgradePush:
				if (pushItem.Level >= 5) {
					UIManager.instance.showAlertTip(LanguageManager.GetString("已满级"));
				} else {
					LogSender.SaveIntentPayInfo(PayReason.PushPackageLevelUp, pushItemId, 5, -1, mPagePos,"");
					PayTools.UpgradeMaxLevel(pushItemId, 5, pushPricericeId,mPagePos);
				}
				break;
			case PushType.Weapon_UpgradePush:
				// Weapon evolution records the current level and the evolve target level, then
				// lets the equipment attribute run its own one-key purchase with the pay position.
				EquipAttribute equip = EquipManagerV2.instance.GetEquipAttribute(pushItemId);
				LogSender.SaveIntentPayInfo(PayReason.PushPackageEvolve, pushItemId, ItemManager.instance.GetItem(pushItemId).Level, equip.GetEvoTargetLevel(equip.m_EvoLevel), mPagePos, "");
				EquipManagerV2.instance.GetEquipAttribute(pushItemId).OneKeyUpgradeEquip(mPagePos);
				break;
			case PushType.Weapon_UnlockWeapon:
				PayTools.BuyItem(pushItemId,pushPricericeId,1,mPagePos);
				break;
			case PushType.Pet_UnlockPet:
				PayTools.BuyItem(pushItemId,pushPricericeId,1,mPagePos);
				break;
			case PushType.Pet_UpgradePush:
				// Pet evolution follows the same pattern, recording current and target evolution
				// levels before the pet attribute runs its one-key purchase.
				PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(pushItemId);
				Item tempitem = ItemManager.instance.GetItem(pushItemId);
				LogSender.SaveIntentPayInfo(PayReason.PushPackageLevelUp, pushItemId, tempitem.Level, petAttribute.GetEvoTargetLevel(petAttribute.m_EvoLevel), mPagePos, "");
				petAttribute.OneKeyUpgradePet(mPagePos);
				break;
			case PushType.Develop_VIPPush:
				// VIP records the current level and one above it as the target before asking
				// VipManager to upgrade.
				if (!VipManager.instance.hasNextLevel()) {
					UIManager.instance.showAlertTip(LanguageManager.GetString("已满级"));
				} else {
					LogSender.SaveIntentPayInfo(PayReason.PushPackageLevelUp, pushItemId, VipManager.instance.getVipLevel(), VipManager.instance.getVipLevel() + 1, mPagePos, "");
					VipManager.instance.OnUpgradeVip();
				}
				break;
		}
    }

    /// <summary>
    /// On a true result the whole buy click runs again for the current offer; num and cid are not
    /// used.
    /// </summary>
    public void LessCurrencyResult(bool result,int num,int cid)
	{
		if(result)
		 {
			OnPushBuyClick();

		 }
	}
	//回调函数
	void OnBuyRoleResult(bool result)
	{
		if(result)
		{
		}
	}

	void UpgradeMaxResult(bool result)
	{
		if (result) {
		}
	}
}
