/*
 * Drives a full-screen panel showing one role's combat power as an animated ring and counter, plus
 * that role's pet, weapon and device slots, each with its model or icon, evolution or max-level
 * state and one-key upgrade button. Show stores the role id and calls initPage, which resets the
 * display and calls RefreshPage. RefreshPage sums a base value and the slot additions into the
 * targets that Update eases toward each frame. Game events arriving while the panel is active call
 * RefreshPage again, so upgrades bought through the buttons update the page. Other buttons swap to
 * sibling panels, the store, a random gift panel or level selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFightValuePanel : MonoBehaviour
{
    public const string Name = "UIFightValuePanel";
    /// <summary>
    /// Assigned in Awake; the static Show, Hide and event handlers all reach the panel through it,
    /// so Awake must have run before Show is called.
    /// </summary>
    public static UIFightValuePanel instance;

    public Image CirclePercent; //环形图片
    public Text PercentLbl; //百分比
    public UI_SpriteLabel FightValueLbl;  //战力值标签

    public GameObject LackPet;
    public GameObject LackDevice;
    public GameObject LackWeapon;

    public Transform PetPos;
    public Transform DevicePos;
    public Transform WeaponPos;
    public Image PetImg;
    public Transform MoveTrans;

    public GameObject BtnOneKeyMax;
    public GameObject BtnOneKeyEvoPet;
    public GameObject BtnOneKeyEvoWeapon;
    public GameObject BtnOneKeyMaxDevice;

    public PriceItem MaxPrice;
    public PriceItem EvoPetPrice;
    public PriceItem EvoWeaponPrice;
    public PriceItem MaxDevicePrice;

    public SimpleTweenAni[] BtnAnis;

    public GameObject MaxIconPet;
    public GameObject MaxIconWeapon;
    public GameObject MaxIconDevice;

    public Image QIconPet;
    public Image QIconWeapon;

    #region  资源栏
    public Text DiamondCount;
    public Text CoinCount;
    #endregion
    public GameObject BtnGift;
    public GameObject MidBtns;  //屏幕两边按钮

    public float AniSpeed = 2;  //还在动画速度
    [HowinInspectorLabel("按钮出现延迟")]
    public float BtnAppearDelay = 0.5f;

    public GameObject BtnRotate;

    /// <summary>
    /// Role whose values are shown; set by Show before initPage reads it, and used to derive
    /// weapon, device and item ids.
    /// </summary>
    private int roleId;

    /// <summary>
    /// Value currently displayed by the counter; Update moves it toward targetFightValue, which
    /// RefreshPage sets.
    /// </summary>
    private float curFightValue = 0;
    /// <summary>
    /// Ring fill fraction that RefreshPage computes as current value over total value; Update eases
    /// CirclePercent toward it.
    /// </summary>
    private float targetPercentValue = 0; //目标比例
    private float targetFightValue = 0;

    private enum CreateType
    {
        RoleModel = 1,
        PetModel = 2,
        WeaponModel = 3,
        DeviceModel = 4
    }


    FightValueConfig FConfig;

    private bool showStartFlag;

    /// <summary>
    /// Set by createModel when the pet model is built; stays null until then, and OnPetUpgrade
    /// plays the evolution effect only when it is set.
    /// </summary>
    private PetAnimsCtrl petAniCtr;
    /// <summary>
    /// Set by createModel for the weapon model; OnWeaponUpgrade uses it to play the weapon
    /// evolution effect.
    /// </summary>
    private UIWeaponModelController weaponAniCtr;
  
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
     
    }

    void OnEnable()
    {
        // Listeners live only while the panel is enabled and are removed in OnDisable, so a hidden
        // panel stops reacting to item, pet and weapon changes.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", this.OnItemUpgrade);
		GameEventDispatcher.addListener("PetUpgradeChangeEventTag", this.OnPetUpgrade);
		GameEventDispatcher.addListener("EquipUpgradeEvent", this.OnWeaponUpgrade);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", this.OnItemUpgrade);
		GameEventDispatcher.removeListener("PetUpgradeChangeEventTag", this.OnPetUpgrade);
		GameEventDispatcher.removeListener("EquipUpgradeEvent", this.OnWeaponUpgrade);
    }

    /// <summary>
    /// The panel is shown first, then roleId and showStartFlag are stored, and initPage runs last
    /// because it reads roleId.
    /// </summary>
    public static void Show(int _roleId=RoleManager.RoleStartId,bool showStartUI=false)
    {
        DemoSceneManager.instance.ToggleCameraAni(true,true);
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 200);
        instance.roleId = _roleId;
        instance.showStartFlag = showStartUI;
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    /// <summary>
    /// Eases the ring and the counter toward their targets each frame with Lerp; the remaining gap
    /// shrinks by Time.deltaTime * AniSpeed of itself per frame, so with AniSpeed 2 at 60 fps about
    /// 3.3% is covered each frame.
    /// </summary>
    void Update()
    {
        if (CirclePercent.fillAmount != targetPercentValue)
        {
            CirclePercent.fillAmount = Mathf.Lerp(CirclePercent.fillAmount, targetPercentValue, Time.deltaTime * AniSpeed);

            // Lerp only approaches the target, so the fill snaps to it once within 0.03; this
            // stops the branch from running forever.
            if (Mathf.Abs(CirclePercent.fillAmount - targetPercentValue) < 0.03f)
                CirclePercent.fillAmount = targetPercentValue;

            // Truncates rather than rounds, so a fill of 0.657 shows "65%".
            PercentLbl.text = ((int)(CirclePercent.fillAmount * 100)) + "%";
        }

        if (curFightValue != targetFightValue)
        {
            curFightValue = Mathf.Lerp(curFightValue , targetFightValue, Time.deltaTime * AniSpeed);

            // Same snapping for the counter, with a threshold of 100 points; a target of 5000 is
            // shown exactly once the value passes 4900.
            if (Mathf.Abs(curFightValue - targetFightValue) < 100)
                curFightValue = targetFightValue;

            FightValueLbl.ShowContent(((int)(curFightValue)) + "");
        }
    }
    /// <summary>
    /// Rotates MoveTrans clockwise by fillAmount of a full turn and gives its first child the
    /// opposite turn. For 0.25 the parent is set to -90 and the child to -270, which nets -360, so
    /// the child keeps its upright orientation as it travels around the ring.
    /// </summary>
    private void setPointAngle(float fillAmount)
    {
        float dAmount = fillAmount * 360;
        MoveTrans.localEulerAngles = new Vector3(0, 0, -(dAmount));
        float dRot = dAmount - 360;

        MoveTrans.GetChild(0).localEulerAngles = new Vector3(0, 0, dRot);
    }

    #region Button Events
    /// <summary>
    /// Returns to the roles panel for the current role and switches the camera animation back, the
    /// reverse of what Show started.
    /// </summary>
    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, true);
        DemoSceneManager.instance.ToggleCameraAni(false,true);
        RolesPanel.Show(GameDataManager.getCurrentRoleId(),true);
        RolesPanel.instance.ShowMidBtnDelay();
    }
    #endregion

    /// <summary>
    /// Resets the ring, label, counter and pointer to zero before RefreshPage sets new targets, so
    /// every opening animates upward from 0.
    /// </summary>
    private void initPage() 
    {
        foreach (var ani in BtnAnis)
        {
            ani.PlayForward();
        }

        CirclePercent.fillAmount = 0;
        PercentLbl.text = 0 + "%";
        FightValueLbl.ShowContent("0");

        curFightValue = 0;
        MoveTrans.localEulerAngles = new Vector3(0, 0, 0);
        MoveTrans.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);

        RefreshCurrency();
        RefreshPage();
        StartCoroutine("showBtnDelay");

        // Maps the role's offset from RoleManager.RoleStartId into an item id starting at 500; for
        // example, roleId = RoleStartId + 2 checks item 502. The rotate button appears only if
        // that item's count is above zero.
        int id = roleId - RoleManager.RoleStartId + 500;
      
		BtnRotate.SetActive(ItemManager.instance.GetItem(id).Count>0);
    }
    // 刷新界面数据

    #region 刷新界面数据
    void RefreshPage() 
    {
		// Recomputes the target value from the role's level plus one addition for each equipped
		// slot. It also sets every slot's visuals and buttons, and it is the single path that the
		// event handlers reuse.
		FConfig = RolePropertyManager.instance.GetFightValueConfig(roleId);

        float sumValue = FConfig.GetTotalValue();
        float curValue = FConfig.GetBaseValue(ItemManager.instance.GetItem(roleId).Level);

        //计算战力
        PetManager petManager = PetManager.SharedPetManager();
        if (petManager.GetSelectedPetId() != -1)
        {
            PetAttribute pAttr = petManager.GetPetAttribute(petManager.GetSelectedPetId());
            curValue += FConfig.GetPetAddition(pAttr.m_EvoLevel);


            // With a selected pet, shows the 3D model if PetModelManager reports it loaded,
            // otherwise falls back to the pet's item sprite in PetImg.
            LackPet.SetActive(false);
            if (PetModelManager.SharedPetModelManager().IsLoadPetModel(petManager.GetSelectedPetId()))
            {
                createModel(PetPos, CreateType.PetModel);
                this.PetImg.gameObject.SetActive(false);
            }
            else
            {
                PetPos.gameObject.SetActive(false);
                PetImg.gameObject.SetActive(true);
                ImageUtil.SetSprite(PetImg, ItemManager.instance.GetItem(petManager.GetSelectedPetId()).spriteName);
            }

            // The evolve button and the max icon use the same comparison against the max evolution
            // level, so exactly one of them is visible while the level is at most the max.
            BtnOneKeyEvoPet.SetActive(pAttr.m_EvoLevel < pAttr.GetMaxEvoLevel());
            EvoPetPrice.Refresh(pAttr.GetOneKeyEvoPrice());
            MaxIconPet.SetActive(pAttr.m_EvoLevel == pAttr.GetMaxEvoLevel());
            QIconPet.gameObject.SetActive(true);
            refreshQuality(QIconPet, pAttr.m_EvoLevel);
        }
        else
        {
            PetPos.gameObject.SetActive(false);
            PetImg.gameObject.SetActive(false);
            LackPet.SetActive(true);
            BtnOneKeyEvoPet.SetActive(false);
            MaxIconPet.SetActive(false);
            QIconPet.gameObject.SetActive(false);

        }

        // The weapon slot is filled only when the equip manager reports a current equip; its id
        // comes from the role, not from the selected pet or item.
        if (EquipManagerV2.instance.IsGetCurrentEquip())
        {
            
           EquipManagerV2 eManager = EquipManagerV2.instance;
           int curEquipId = EquipManagerV2.instance.GetEquipidByRole(roleId);
            EquipAttribute eAttr = eManager.GetEquipAttribute(curEquipId);
            curValue += FConfig.GetWeaponAddition(eAttr.m_EvoLevel);

            LackWeapon.SetActive(false);
            createModel(WeaponPos, CreateType.WeaponModel);
            BtnOneKeyEvoWeapon.SetActive(eAttr.m_EvoLevel < eAttr.GetMaxEvoLevel());
            EvoWeaponPrice.Refresh(eAttr.GetOneKeyEvoPrice());
            MaxIconWeapon.SetActive(eAttr.m_EvoLevel == eAttr.GetMaxEvoLevel());
            QIconWeapon.gameObject.SetActive(true);
            this.refreshQuality(QIconWeapon, eAttr.m_EvoLevel);
        }
        else
        {
            WeaponPos.gameObject.SetActive(false);
            LackWeapon.SetActive(true);
            BtnOneKeyEvoWeapon.SetActive(false);
            MaxIconWeapon.SetActive(false);
            QIconWeapon.gameObject.SetActive(false);
        }

        if (DeviceManager.instance.IsGetCurrentDevice())
        {
            int deviceId = DeviceManager.instance.GetDeviceIdByRole(roleId);
            // Device addition is based on the device item's Level, while pet and weapon additions
            // use their evolution level.
            curValue += FConfig.GetDeviceAddition(DeviceManager.instance.GetDeviceItem(deviceId).Level);

            LackDevice.SetActive(false);
            createModel(DevicePos, CreateType.DeviceModel);
            BtnOneKeyMaxDevice.SetActive(!DeviceManager.instance.IsDeviceMaxLevel(deviceId));
            MaxDevicePrice.Refresh(DeviceManager.instance.GetDeviceConfig(deviceId).OneKeyPriceID);
            MaxIconDevice.SetActive(DeviceManager.instance.IsDeviceMaxLevel(deviceId));
        }
        else
        {
            DevicePos.gameObject.SetActive(false);
            LackDevice.SetActive(true);
            BtnOneKeyMaxDevice.SetActive(false);
            MaxIconDevice.SetActive(false);
            
        }

		targetFightValue = curValue;
        // For example, a current value of 3000 against a total of 6000 gives a target fill of 0.5,
        // shown as 50%.
        targetPercentValue = curValue / sumValue;


        // The role one-key max button stays visible until the role reaches LTUIInterface's max
        // level; its price comes from the role attributes.
        if (ItemManager.instance.GetItem(roleId).Level < LTUIInterface.instance.GetRoleMaxLevel())
        {
            BtnOneKeyMax.SetActive(true);
            this.MaxPrice.Refresh(RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice);
        }
        else
        {
            BtnOneKeyMax.SetActive(false);
        }

        
        checkGifts();

    }

    //不同品质的icon
    private void refreshQuality(Image img, int evoLevel)
    {
        string name = "";
        switch (evoLevel)
        {
            case 1:
                name = "jl_B";
                break;
            case 2:
                name = "jl_A";
                break;
            case 3:
                name = "jl_S";
                break;
            default:
                break;
        }
        ImageUtil.SetSprite(img, name);
        
    }

    /// <summary>
    /// Runs as a coroutine started by name in initPage; it hides the side buttons, then reactivates
    /// them after BtnAppearDelay seconds.
    /// </summary>
    IEnumerator showBtnDelay()
    {
        this.MidBtns.SetActive(false);
        yield return new WaitForSeconds(this.BtnAppearDelay);
        this.MidBtns.SetActive(true);
    }

    /// <summary>
    /// Activates the slot anchor and deletes its children before adding a new model, so repeated
    /// RefreshPage calls replace the model instead of stacking copies.
    /// </summary>
    private void createModel(Transform pos, CreateType mType)
    {
        pos.gameObject.SetActive(true);
        pos.DeleteAllChild();
        switch (mType)
        {
            case CreateType.RoleModel:
				
                break;
            case CreateType.PetModel:
                int petid = PetManager.SharedPetManager().GetSelectedPetId();
                GameObject pGo = PetModelManager.SharedPetModelManager().GetPetModel(petid,ModelType.HomePageType);
                pGo.transform.SetParentAndInit(pos);
                petAniCtr = pGo.GetComponent<PetAnimsCtrl>();
                if (petAniCtr != null)
                    petAniCtr.PlayUISelect(petid);

                PetAttribute pAttr = PetManager.SharedPetManager().GetPetAttribute(petid);
                // Evolution level 1 shows PetEvo, level 2 shows PetEvo2, and any other level shows
                // PetEvo3.
                if (pAttr.m_EvoLevel == 1)
                    petAniCtr.ShowEvoPart(PetEvoQuality.PetEvo);
                else if (pAttr.m_EvoLevel == 2)
                    petAniCtr.ShowEvoPart(PetEvoQuality.PetEvo2);
                else
                    petAniCtr.ShowEvoPart(PetEvoQuality.PetEvo3);

                break;
            case CreateType.WeaponModel:
                int weaponID = EquipManagerV2.instance.GetEquipidByRole(roleId);
                GameObject wGo = EquipManagerV2.instance.GetEquipModel(weaponID);
                wGo.transform.SetParentAndInit(pos);
                wGo.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));

                weaponAniCtr = wGo.GetComponent<UIWeaponModelController>();

                weaponAniCtr.SetPars(false);

                EquipAttribute eAttr = EquipManagerV2.instance.GetEquipAttribute(weaponID);
                // Weapons use two visual states here: level 1 shows WeaponEvo, and every other
                // level shows WeaponEvo3.
                if (eAttr.m_EvoLevel == 1) weaponAniCtr.ShowEvoState(WeaponEvoQuality.WeaponEvo);
                else
                    weaponAniCtr.ShowEvoState(WeaponEvoQuality.WeaponEvo3);
                break;
            case CreateType.DeviceModel:
                int deviceId = DeviceManager.instance.GetDeviceIdByRole(roleId);
                Item deviceItem = ItemManager.instance.GetItem(deviceId);
                // Unlike the pet and weapon, the device model gets its parent from GetDeviceModel,
                // which is passed the anchor directly.
                GameObject dGo = DeviceManager.instance.GetDeviceModel(deviceId, pos);
                dGo.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));
                UIDeviceModelCtrl modelCtr = dGo.GetComponent<UIDeviceModelCtrl>();
                modelCtr.ShowPartis(false);

                break;
        }
    }


    /// <summary>
    /// Clears the demo scene before opening the pet chooser, which opens at PetManager.PetStartId
    /// and is told it came from this panel.
    /// </summary>
    public void ShowPetUI()
    {
        MusicManager.instance.PlayBtnClick();
        DemoSceneManager.instance.ClearPos();
        PetChooseUI.Show(PetManager.PetStartId, OpenUIFrom.UIFight, 0, null);
        UIFightValuePanel.Hide();
        DemoSceneManager.instance.ToggleCameraAni(false,false);
    }

    public void ShowWeaponUI()
    {
        MusicManager.instance.PlayBtnClick();
        UIFightValuePanel.Hide();       
        // Converts the role's offset from RoleStartId into the equip id range, so the weapon UI
        // opens on this role's weapon.
        DemoWeaponUI.Show(roleId - RoleManager.RoleStartId + EquipManagerV2.instance.EquipStartId, OpenUIFrom.UIFight, 0, null);
        DemoSceneManager.instance.ToggleCameraAni(false,false);
    }

    public void ShowDeviceUI()
    {
        MusicManager.instance.PlayBtnClick();
        UIFightValuePanel.Hide();
       
        DemoSceneManager.instance.ClearPos();
        // The same offset mapping is used into the device id range starting at DeviceStartId.
        DemoDevicePanel.Show(roleId - RoleManager.RoleStartId + DeviceManager.instance.DeviceStartId, OpenUIFrom.UIFight, 0, null);
        DemoSceneManager.instance.ToggleCameraAni(false,false);
    }

    /// <summary>
    /// Hides the panel and the scene camera before showing level selection, then reports page id 4
    /// to LTUIInterface.
    /// </summary>
    public void StartGame()
    {
        MusicManager.instance.PlayBtnClick();

        Hide();
        DemoSceneManager.instance.HideScCamera();
        GameLevelsPanel.Show();
        LTUIInterface.instance.UIOpenPageId(4);
        
    }

    #endregion

    #region GameEvents



  
    //检查是否可以升级
    void OnItemCountChange(object sender, GameEvent evt)
    {
        // Each handler returns early unless the panel is registered with UIManager and the static
        // instance is active. Currency is refreshed here because item count changes can alter
        // diamond and coin totals.
        if (UIManager.instance.GetPanel(UIFightValuePanel.Name) == null || !instance.gameObject.activeSelf)
            return;       
        RefreshPage();
        RefreshCurrency();
		
    }

    void OnItemUpgrade(object sender, GameEvent evt)
    {
        if (UIManager.instance.GetPanel(UIFightValuePanel.Name) == null || !instance.gameObject.activeSelf)
            return;

		    // Only items tagged "role" or "device" trigger a response; a role upgrade also plays
		    // the scene's upgrade effect before the page refresh.
		    ItemUpgradeEvent ievt = (ItemUpgradeEvent)evt;
            Item item = ItemManager.instance.GetItem(ievt.itemId);

            if (item.tag == "role")
            {
                DemoSceneManager.instance.ShowRoleUpgrade(this.roleId);
                UIManager.instance.showMyTips("人物已满级！");
                instance.RefreshPage();
            }
            if (item.tag == "device")
            {
                UIManager.instance.showMyTips("已满级！");
                instance.RefreshPage();
            }
    }

	//宠物一级升级
	void OnPetUpgrade(object sender, GameEvent evt)
	{
        if (UIManager.instance.GetPanel(UIFightValuePanel.Name) == null || !instance.gameObject.activeSelf)
            return;
        // The page is refreshed before the evolution effect plays, so the new pet model and
        // quality icon are already built when PlayEvo runs on petAniCtr.
        this.RefreshPage();
        if (this.petAniCtr != null)
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("宠物已进化！"));
            this.petAniCtr.PlayEvo(PetManager.SharedPetManager().GetSelectedPetId());
        }
	}

	//武器进化
	void OnWeaponUpgrade(object sender,GameEvent evt)
	{
        if (UIManager.instance.GetPanel(UIFightValuePanel.Name) == null || !instance.gameObject.activeSelf)
            return;
		// Same order for weapons: RefreshPage rebuilds the model through createModel, which
		// reassigns weaponAniCtr before PlayEvo is called.
		this.RefreshPage();
        if (this.weaponAniCtr != null)
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("武器已进化！"));
            this.weaponAniCtr.PlayEvo(EquipManagerV2.instance.GetEquipidByRole(this.roleId));
        }
	}



    #endregion

    #region Button Click
    public void OnMaxUpgrade()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "战力界面", "人物一键满级", "");
		MusicManager.instance.PlayBtnClick();
        int price = RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice;
        Item item = ItemManager.instance.GetItem(roleId); 

        // The max-level check is repeated at click time, so a payment is started only while the
        // role is still below the max level.
        if (item.Level < LTUIInterface.instance.GetRoleMaxLevel())
        {
            PayTools.UpgradeMaxLevel(roleId, LTUIInterface.instance.GetRoleMaxLevel(), price, PayPos.TanchuangZhanli);
        }                       
    }

    //一键进化宠物
    public void OnEvoPet()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "战力界面", "宠物一键进化", "");
        int petId = PetManager.SharedPetManager().GetSelectedPetId();
        PetAttribute pAttr = PetManager.SharedPetManager().GetPetAttribute(petId);

        // The pet attribute object handles its own one-key purchase; the panel updates later
        // through the pet upgrade event, not here.
        pAttr.OneKeyUpgradePet(PayPos.TanchuangZhanli);
    }

    public void OnEvoWeapon()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "战力界面", "武器一键进化", "");
        int weaponID = EquipManagerV2.instance.GetEquipidByRole(roleId);
        EquipAttribute eAttr = EquipManagerV2.instance.GetEquipAttribute(weaponID);
        eAttr.OneKeyUpgradeEquip(PayPos.TanchuangZhanli);
    }

    // 一键满级神光
    public void OnMaxDevice()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "战力界面", "神光棒一键满级", "");
        int deviceId = DeviceManager.instance.GetDeviceIdByRole(roleId);
        DeviceManager dManager = DeviceManager.instance;
        DeviceConfig dConfig = dManager.GetDeviceConfig(deviceId);
        // Starts the device purchase only below max level, passing the config's one-key price id
        // and the manager's max level.
        if (!dManager.IsDeviceMaxLevel(deviceId))
        {
            PayTools.UpgradeMaxItem(deviceId, dConfig.OneKeyPriceID,dManager.DeviceMaxLevel, PayPos.TanchuangZhanli);
        }
    }

    public void OpenStore()
    {
        MusicManager.instance.PlayBtnClick();        
        StoreUI.Show(UIManager.instance.GetTopPanelZ() + 200);

    }

	#endregion

    #region Other Functions

    /// <summary>
    /// Shows diamond and coin counts as plain integers; called from initPage and after item count
    /// changes.
    /// </summary>
    private void RefreshCurrency()
    {
        this.DiamondCount.text = "" + ItemManager.instance.GetItem(ItemID.Diamond).Count;
        this.CoinCount.text = "" + ItemManager.instance.GetItem(ItemID.Coin).Count;
    }
 

    //商店礼包界面
    public void OpenGift()
    {
        AldeniaManager.instance.logSender.SendPageLog( false, "战力界面", "奥特武装按钮", "");
        MusicManager.instance.PlayBtnClick();
        // The set bundle counts as owned only when items 31, 304 and 854 all have a positive
        // count.
        bool swdOpen = ItemManager.instance.GetItem(31).Count > 0
            && ItemManager.instance.GetItem(304).Count > 0
            && ItemManager.instance.GetItem(854).Count > 0;
        List<int> list = new List<int>();
        // Builds a list of gift codes whose content is not yet owned; the new-player gift (1) is
        // offered only when its flag is set and the platform is neither iPhone nor the test build.
        if(LTUIInterface.instance.UINewPlayerGifFirst && Application.platform != RuntimePlatform.IPhonePlayer && !TestIOS.instance.isTestIOS)
            list.Add(1);
        if( !RoleManager.instance.IsAllRoleUnlock())
            list.Add(3);
        if ( !PetManager.SharedPetManager().IsAllPetGot())
            list.Add(4);
        if (!(ItemManager.instance.GetItem(ItemID.Robot).Count > 0))
            list.Add(5);
         if(!swdOpen)
            list.Add(6);

// Random.Range with ints excludes the upper bound, so each listed code is equally likely; a list
// of {3, 5} picks index 0 or 1.
int index = UnityEngine.Random.Range(0, list.Count);
        switch (list[index])
        {
            case 1 :
             	LittleGiftPanel.Show( UIManager.instance.GetTopPanelZ() + 500);
                break;
            case 2 :
                break;
            case 3 :
				jueselibao.Show(UIManager.instance.GetTopPanelZ() + 500);
                break;
            case 4 :
                 chongwulibao.Show( UIManager.instance.GetTopPanelZ() + 500);
                break;
            case 5 :
                RobotGiftPanel.Show(null, UIManager.instance.GetTopPanelZ() + 500);
                break;
           case 6 :
                 zhuanshulibao.Show( UIManager.instance.GetTopPanelZ() + 500);
                break;
        }
    }

    /// <summary>
    /// Uses the same conditions as OpenGift and hides the gift button only when every gift is
    /// already owned or unavailable; this method never shows the button again.
    /// </summary>
    private void checkGifts()
    {
        bool swdOpen = ItemManager.instance.GetItem(31).Count > 0
            && ItemManager.instance.GetItem(304).Count > 0
            && ItemManager.instance.GetItem(854).Count > 0;
        bool allOver = swdOpen
            && RoleManager.instance.IsAllRoleUnlock()
            && PetManager.SharedPetManager().IsAllPetGot()
            && (!LTUIInterface.instance.UINewPlayerGifFirst || Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS)
            && (ItemManager.instance.GetItem(ItemID.Robot).Count>0);
        if ( allOver )
            BtnGift.SetActive(false);
    }



    #endregion

    #region 模型操作
    // 向左旋模型
    private void OnLeftRotate()
    {
        if (DemoSceneManager.instance.canRotateModel())
        {
            DemoSceneManager.instance.rotateModel(false);
        }
    }

    //向右旋模型
    private void OnRightRotate()
    {
        if (DemoSceneManager.instance.canRotateModel())
        {
            DemoSceneManager.instance.rotateModel(true);
        }
    }

    /// <summary>
    /// Press starts continuous rotation only if the scene allows rotating; release clears the flag
    /// unconditionally so rotation always stops on button up.
    /// </summary>
    public void OnRotateBtnDown(bool isRight)
    {
        if (DemoSceneManager.instance.canRotateModel())
        {
            DemoSceneManager.instance.rotateAlways(isRight);
        }
    }

    public void OnRotateBtnUp()
    {
        DemoSceneManager.instance.isRotateAlways = false;
    }

    #endregion

}
