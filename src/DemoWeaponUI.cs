/*
 * Drives the weapon showcase panel. It lets the player step through a contiguous range of
 * equipment ids, buy a weapon, level it up, evolve it, imbue it, or buy a gift that grants every
 * unowned weapon. Show sets the weapon id, entry point and close callback, then initPage resets
 * per-visit state and calls RefreshPage. RefreshPage reloads the equipment data, rebuilds the info
 * widgets, the 3D model and the node row. Purchase and upgrade results come back through
 * GameEventDispatcher events; star-flight animations hold off the next refresh until
 * OnStarMoveEnd, and isStarAni blocks new upgrade or imbue requests in the meantime. moveAttrPart
 * slides the buy, upgrade, imbue and skill sections in and out, either animated or by snapping to
 * an end position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DemoWeaponUI : MonoBehaviour
{
    public const string Name = "DemoWeaponPanel1";
    /// <summary>
    /// Singleton reference assigned in Awake; the static Show method goes through it, so the panel
    /// must have been awakened before Show touches its fields.
    /// </summary>
    public static DemoWeaponUI instance;
    /// <summary>
    /// Item for the current weaponId, reloaded by every non-gift RefreshPage; its Count tells
    /// whether the weapon is owned and its Level drives the star display.
    /// </summary>
    private Item weaponItem;
    public Text nameText;
    public Text TargetRoleName;
    public Text desText;
    public Image WeaponQualityIcon;
    public Text diamondText;
    public Text coinText;
    public GameObject UpInfo;
    public GameObject EvoInfo;
    public GameObject MaxInfo;
    public GameObject UpInfoImbue;
    public GameObject MaxInfoImbue;
    public PriceItem BuyPrice;
    public PriceItem UpgradePrice;
    public PriceItem OneKeyEvoPriceTop;
    public PriceItem OneKeyEvoPriceBott;
    public PriceItem EvoPrice;
    public PriceItem ImbuePrice;
    public PriceItem OneKeyImbuePriceBott;
    public PriceItem OneKeyImbuePriceTop;
    public GameObject BtnBuy;
    public GameObject UpgradeBtns;
    public GameObject BtnUp;
    public GameObject BtnEvo;
    public GameObject BtnImbue;
    public Text ImbueBtnLbl;
    public GameObject BtnOneKeyEvoTop;
    public GameObject BtnOneKeyEvoBott;
    public Text SkillName;
    public Image SkillIcon;
    public Hearts LevelStarts;
    public Hearts LevelStartsImbue;
    public Image CurQuality;
    public Image NextQuality;
    public Image CurQualityImbue;
    public Image NextQualityImbue;

    public GameObject ModelUp;
    public GameObject ModelImbue;

    public GameObject MaxAttribute;
    public GameObject MaxAttributeImbue;
    public GameObject MaxIcon;

    public Transform MaxStatePos;
    public Transform MaxStatePosImbue;
    public Image MaxImbueQuality;

    /// <summary>
    /// Four spline paths each for the upgrade and imbue star flights, indexed 0..3 by the level
    /// remainder computed in OnEquipUpCountChange and OnEquipImbueUp.
    /// </summary>
    public SplineMoveAni[] StarPaths;
    public SplineMoveAni[] StarPathsImbue;
    public GameObject MoveStarUp;
    public GameObject MoveStarImbue;
    public GameObject MoveEndEffect;
    /// <summary>
    /// End positions for MoveEndEffect, indexed the same way as StarPaths, so it needs at least
    /// four entries.
    /// </summary>
    public Vector3[] TargetPos;
    /// <summary>
    /// One node image per equipment id, indexed by weaponId minus EquipStartId; RefreshNodels reads
    /// GetEquipCount entries, so the array must be at least that long.
    /// </summary>
    public Image[] Nodes;

    public SimpleTweenAni BuyInfoAni;
    public SimpleTweenAni ModelUpAni;
    public SimpleTweenAni ModelImbueAni;
    public SimpleTweenAni MovePartUpgrade;
    public SimpleTweenAni MovePartImbue;
    public SimpleTweenAni SkillIconAni;

    /// <summary>
    /// Currently displayed equipment id; Show overwrites this default, and the previous/next
    /// buttons move it with wrap-around.
    /// </summary>
    private int weaponId = 850;
    private int roleId = RoleManager.RoleStartId;
    /// <summary>
    /// Id shown before the current one, written by RefreshModel and read by changeLayout to decide
    /// which sections to slide. initPage sets it to -1 so the first refresh has no earlier weapon.
    /// </summary>
    private int preWeaonId = 0;

    public GameObject BuyAttribute;
    public GameObject UpAttribute;
    public Text CurCD;
    public Text NextCD;
    public Text MaxCD;
    public Text CurDamage;
    public Text NextDamage;
    public Text MaxDamage;

    public GameObject WeaponGift;
    public GameObject GiftPref;
    public PriceItem GiftPrice;
    public GameObject CenterPart;
    public GameObject ModelPart;
    public GameObject BottomPart;
    /// <summary>
    /// Price config used for the all-weapons gift, both for the displayed price and for the
    /// purchase in OnBuyGift.
    /// </summary>
    private int GiftPriceId = 67;

    private EquipAttribute equipAttr;
    /// <summary>
    /// Cached manager reference, assigned only in the non-gift branch of RefreshPage; OnNextClick,
    /// OnPreClick and the event handlers dereference it, so a weapon page must have been refreshed
    /// first.
    /// </summary>
    private EquipManagerV2 equipMgrV2;

    private OpenUIFrom enterFrom;

    /// <summary>
    /// True while a star-flight animation runs; upgrade, evolve, one-key and imbue clicks return
    /// early, and OnStarMoveEnd clears it.
    /// </summary>
    private bool isStarAni;
    /// <summary>
    /// Selects the imbue view instead of the upgrade view in RefreshPage, RefreshWeaponInfo and
    /// RefreshModel; OnOpenImbueUI sets it and OnClose or changeLayout clear it.
    /// </summary>
    private bool isShowImbueInfo;
    /// <summary>
    /// Set by OneKeyImbue so the next imbue event refreshes at once instead of playing a star
    /// flight.
    /// </summary>
    private bool isOneKeyImbue;

    private bool isShowGift;

    /// <summary>
    /// Set from each upgrade event and consumed once by RefreshMaxAttribute, so MaxAttribute only
    /// appears on the refresh right after reaching max level.
    /// </summary>
    private bool isFirstUpToMax;
    private bool isFirstImbueMax;

    private CallBack_Void closeCallback;

    public GameObject getFreeDiamondBtn;

    /// <summary>
    /// Registers the four event handlers. OnDestroy removes the same four, so the listeners live
    /// exactly as long as this component.
    /// </summary>
    void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("UISliderEvent", OnSliderListener);
        GameEventDispatcher.addListener("EquipUpgradeEvent", OnEquipUpCountChange);
        GameEventDispatcher.addListener("EquipImbueUpEvent", OnEquipImbueUp);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("UISliderEvent", OnSliderListener);
        GameEventDispatcher.removeListener("EquipUpgradeEvent", OnEquipUpCountChange);
        GameEventDispatcher.removeListener("EquipImbueUpEvent", OnEquipImbueUp);
    }

    public void OpenStore()
    {
        MusicManager.instance.PlayBtnClick();
        // Opens the store 500 above the current top panel depth so it draws over this panel.
        StoreUI.Show(UIManager.instance.GetTopPanelZ() + 500);
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        // Events that arrive while the panel is hidden are ignored; initPage refreshes currency
        // and the page the next time it is shown.
        if (!gameObject.activeSelf)
        {
            return;
        }
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        if (e.itemId == ItemID.currency_diamond || e.itemId == ItemID.currency_coin)
        {
            RefreshCurrency();            
        }
        // The displayed weapon itself was granted, for example after OnBuyClick succeeds. The page
        // is refreshed into the owned state, the buy section animates out and the upgrade section
        // animates in. Imbue and skill snap to their default layout without animation.
        if ((int)e.itemId == weaponId)
        {
            Item item = ItemManager.instance.GetItem(e.itemId);
            UIManager.instance.showAlertTip(LanguageManager.GetString("恭喜你获得") + item.name);
            RefreshPage();
            MusicManager.instance.PlayBuyWeapon(weaponId);
            moveAttrPart(attrType.buy, false, true);
            moveAttrPart(attrType.upgrade, true, true);
            moveAttrPart(attrType.imbue, false, false);
            moveAttrPart(attrType.skill, true, false);
        }
    }

    public void OnSliderListener(object sender, GameEvent evt)
    {
        // Swipes only page the weapons when this panel is on top, so a panel opened over it does
        // not also scroll it.
        if (UIManager.instance.GetTopPanel() != this.gameObject)
        {
            return;
        }
        UISliderEvent e = (UISliderEvent)evt;
        if (e.isRight)
        {
            OnNextClick();
        }
        else
        {
            OnPreClick();
        }
    }

    private void RefreshCurrency()
    {
        coinText.text = ItemManager.instance.GetItem(ItemID.currency_coin).Count + "";
        diamondText.text = ItemManager.instance.GetItem(ItemID.currency_diamond).Count + "";
    }

    /// <summary>
    /// Shows the panel first, then writes the instance fields and places the weapon in the scene
    /// with node index 0. initPage runs last so it sees the new weaponId.
    /// </summary>
    public static void Show(int _weaponId, OpenUIFrom from = OpenUIFrom.UISelectRole, int depth = 0, CallBack_Void callback = null)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.weaponId = _weaponId;
        instance.closeCallback = callback;
        instance.enterFrom = from;
        DemoSceneManager.instance.SetChoiceWeapon(_weaponId, 0);
        instance.initPage();
    }

    public void OnBuyClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "购买按钮", "武器ID" + weaponId);
        MusicManager.instance.PlayBtnClick();
        // The purchase result is not handled here; a successful buy is picked up by
        // OnItemCountChange when the weapon count changes.
        PayTools.BuyItem(weaponId, equipAttr.m_Config.payConfigId, 1, PayPos.武器大师, null);        
    }

    public void OnUpgradeClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "升级按钮", "武器ID" + weaponId);
        MusicManager.instance.PlayBtnClick();
        // Ignored while a star animation plays, so a second upgrade cannot start before the first
        // one's refresh in OnStarMoveEnd.
        if (isStarAni)
        {
            return;
        }
        // Records the intended purchase with the target level one above the current level before
        // requesting the upgrade.
        LogSender.SaveIntentPayInfo(PayReason.equip_upgrade, weaponId, weaponItem.Level + 1, weaponItem.Level, (PayPos)LogPageManager.Instance.TopPageId, "");
        equipAttr.OnBuyUpgradeCount();
    }


    public void OnNextClick()
    {
        MusicManager.instance.PlayBtnClick();
        // Wraps around the range. With EquipStartId 10 and a count of 4, ids run 10..13, so next
        // from 13 goes to 10.
        if (weaponId >= equipMgrV2.EquipStartId + equipMgrV2.GetEquipCount() - 1)
        {
            weaponId = equipMgrV2.EquipStartId;
        }
        else
        {
            weaponId++;
        }
        // changeLayout must run before RefreshPage: it compares against preWeaonId, which
        // RefreshPage overwrites through RefreshModel.
        changeLayout();
        RefreshPage();
        
    }

    

    public void OnPreClick()
    {
        MusicManager.instance.PlayBtnClick();
        // Mirror of OnNextClick. Using the same example, previous from 10 wraps to 13.
        if (weaponId <= equipMgrV2.EquipStartId)
        {
            weaponId = equipMgrV2.EquipStartId + equipMgrV2.GetEquipCount() - 1;
        }
        else
        {
            weaponId--;
        }
        changeLayout();
        RefreshPage();        
    }

    /// <summary>
    /// Slides sections to match the new weapon's ownership compared with the previous one. Unowned
    /// after owned hides the upgrade or imbue view and shows buy. Owned after owned only leaves the
    /// imbue view, if it was open. Owned after unowned swaps buy for upgrade. Unowned after unowned
    /// keeps the layout.
    /// </summary>
    private void changeLayout()
    {
        // Ids outside the equipment range, such as the gift positions, leave the layout alone.
        if (weaponId < equipMgrV2.EquipStartId || weaponId >= equipMgrV2.EquipStartId + equipMgrV2.GetEquipCount())
        {
            return;
        }
        Item item = ItemManager.instance.GetItem(weaponId);
        Item preItem = ItemManager.instance.GetItem(preWeaonId);
        if (item.Count <= 0)
        {
            if (preItem.Count > 0)
            {
                if (isShowImbueInfo)
                {
                    // Closing the imbue view brings back the skill section, and isShowImbueInfo is
                    // cleared so the following RefreshPage builds the non-imbue widgets.
                    moveAttrPart(attrType.imbue, false, true);                    
                    moveAttrPart(attrType.skill, true, true);
                    isShowImbueInfo = false;
                }
                else
                {
                    moveAttrPart(attrType.upgrade, false, true);
                }
                moveAttrPart(attrType.buy, true, true);
            }
        }
        else
        {
            if (preItem.Count > 0)
            {
                if (isShowImbueInfo)
                {
                    moveAttrPart(attrType.imbue, false, true);                    
                    moveAttrPart(attrType.upgrade, true, true);
                    moveAttrPart(attrType.skill, true, true);
                    isShowImbueInfo = false;
                }
            }
            else
            {
                moveAttrPart(attrType.buy, false, true);
                moveAttrPart(attrType.upgrade, true, true);
            }            
        }
    }

    /// <summary>
    /// Sections moved by moveAttrPart.
    /// </summary>
    enum attrType {
        buy,
        upgrade,
        imbue,
        skill
    }

    private void OnRole()
    {
        MusicManager.instance.PlayBtnClick();        
        HidePanel();
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        // In the imbue view, close only returns to the upgrade view and keeps the panel open. At
        // max imbue the imbue model part is hidden after the refresh, because RefreshWeaponInfo
        // turns it back on.
        if (isShowImbueInfo)
        {            
            moveAttrPart(attrType.skill, true, true);
            moveAttrPart(attrType.upgrade, true, true);
            moveAttrPart(attrType.imbue, false, true);
            isShowImbueInfo = false;
            RefreshPage();
            if (equipMgrV2.IsImbueMax(weaponId))
                ModelImbue.SetActive(false);
        }
        else
        {
            HidePanel();
            // Removes the weapon model from the scene before going back to the screen the panel
            // was opened from.
            UI_TransformExtension.DeleteAllChild(DemoSceneManager.instance.weaponPos.transform);
            if (enterFrom == OpenUIFrom.UIFight)
            {
                DemoSceneManager.instance.ClearPos();
                UIFightValuePanel.Show(GameDataManager.getCurrentRoleId(), false);
                DemoSceneManager.instance.SetChoiceRole(GameDataManager.getCurrentRoleId(), false);
                DemoSceneManager.instance.ToggleCameraAni(true, false);

            }
            else if (enterFrom == OpenUIFrom.UISelectRole)
            {
                // Opens the role matching the weapon's position. With EquipStartId 10, RoleStartId
                // 100 and weaponId 12, that is role 102. An out-of-range id falls back to the
                // first role.
                if (weaponId < equipMgrV2.EquipStartId || weaponId >= equipMgrV2.EquipStartId + equipMgrV2.GetEquipCount())
                    RolesPanel.Show(RoleManager.RoleStartId, true);
                else
                    RolesPanel.Show(weaponId - equipMgrV2.EquipStartId + RoleManager.RoleStartId, true);
            }
            else if (enterFrom == OpenUIFrom.GameRun)
            {
                if (closeCallback != null)
                    closeCallback();
            }
        }
    }

    public void OnBack()
    {
        DemoSceneManager.instance.CameraMoveLeft();
    }

    private void HidePanel()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void StartGame()
    {
        MusicManager.instance.PlayBtnClick();
        // Needs both the weapon and roleId owned. Otherwise the unlock dialog is offered for the
        // role first, or for the weapon if it is not owned.
        if (weaponItem.Count > 0)
        {
            if (ItemManager.instance.GetItem(roleId).Count > 0)
            {
                UIManager.instance.HidePanel(Name, false);
                GameDataManager.setVal(G_DataType.player_role_id, roleId);
                GameLevelsPanel.Show();
            }
            else
            {
                UnLockItemUI.Show(roleId, new CallBack_Void_B(UnlockArmorResult), PayPos.武器大师);
            }
        }
        else
        {
            UnLockItemUI.Show(weaponId, new CallBack_Void_B(UnlockArmorResult), PayPos.武器大师);
        }
        
    }

    private void UnlockArmorResult(bool result)
    {
        if (result)
        {

        }
        else
        {
            UIManager.instance.HidePanel(Name, false);
            if (ItemManager.instance.GetItem(roleId).Count > 0)
            {
                RolesPanel.Show(roleId, false);
            }
            else
            {
                RolesPanel.Show(RoleManager.RoleStartId, false);
            }            
        }
    }

    public void OnEquipClick()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.showAlertTip(LanguageManager.GetString("装备正在制造中，后期开启。"));
    }

    public void ShowPropGifPanel()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("WeaponGiftPanel", 500);
    }

    public void ShowRoleGiftPanel()
    {
        MusicManager.instance.PlayBtnClick();
    }

    public void ShowArmorGiftPanel()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("ArmorGiftPanel", 500);
    }
    /// <summary>
    /// Clears per-visit flags, then positions every section without animation: buy shown only when
    /// the weapon is unowned, upgrade only when owned, imbue hidden and skill shown. RefreshPage
    /// then fills them in.
    /// </summary>
    private void initPage()
    {
        preWeaonId = -1;
        isStarAni = false;
        isShowImbueInfo = false;
        isOneKeyImbue = false;
        isFirstUpToMax = false;
        isFirstImbueMax = false;

        bool hasItem = ItemManager.instance.GetItem(weaponId).Count > 0;
        moveAttrPart(attrType.buy, !hasItem, false);
        moveAttrPart(attrType.upgrade, hasItem, false);
        moveAttrPart(attrType.imbue, false, false);
        moveAttrPart(attrType.skill, true, false);

        RefreshPage();
        RefreshCurrency();
    }

    private void RefreshPage()
    {
        // Ids just before and just after the equipment range are the gift slots. They show the
        // gift instead of a weapon and skip all weapon data loading.
        if (weaponId == EquipManagerV2.instance.EquipStartId - 1 || weaponId == EquipManagerV2.instance.EquipStartId + EquipManagerV2.instance.GetEquipCount())
        {
            RefreshGift(true);
        }
        else
        {
            RefreshGift(false);
            // Passes the zero-based weapon index to the selection sound.
            MusicManager.instance.PlayEquipSelect(weaponId - EquipManagerV2.instance.EquipStartId);
            equipMgrV2 = EquipManagerV2.instance;
            equipAttr = equipMgrV2.GetEquipAttribute(weaponId);
            weaponItem = equipMgrV2.GetEquipItem(weaponId);
            RefreshWeaponInfo();
            RefreshModel();
            int nodeIndex = 0;
            // Node index handed to the scene: in the imbue view 0 at max imbue, else 2. Otherwise
            // 1 for an owned weapon not yet at max imbue, else 0.
            if (isShowImbueInfo)
            {
                nodeIndex = (equipMgrV2.IsImbueMax(weaponId)) ? 0 : 2;
            }
            else
            {
                nodeIndex = (weaponItem.Count != 0 && !equipMgrV2.IsImbueMax(weaponId)) ? 1 : 0;
            }
            DemoSceneManager.instance.SetChoiceWeapon(weaponId, nodeIndex);            
            RefreshNodels();
            // The free-diamond button is offered only on iPhone, or when the test flag is on, and
            // only for an unowned weapon.
            if ((Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS) && ItemManager.instance.GetItem(weaponId).Count < 1)
            {
                getFreeDiamondBtn.SetActive(true);
            }
            else
            {
                getFreeDiamondBtn.SetActive(false);
            }
        }
    }    

    private void RefreshGift(bool showGift)
    {
        isShowGift = showGift;
        // Always clears the weapon mount, so switching to or away from a gift slot never leaves
        // the previous model behind.
        UI_TransformExtension.DeleteAllChild(DemoSceneManager.instance.weaponPos.transform);
        WeaponGift.SetActive(showGift);
        BuyInfoAni.gameObject.SetActive(!showGift);
        CenterPart.SetActive(!showGift);
        ModelPart.SetActive(!showGift);
        BottomPart.SetActive(!showGift);
        if (showGift)
        {
            UI_TransformExtension.AddChild(DemoSceneManager.instance.weaponPos.transform, GiftPref, 1.0f);
            GiftPrice.Refresh(GiftPriceId);
        }        
    }

    /// <summary>
    /// Resets every toggled widget to a default (upgrade view visible, buttons and max markers
    /// hidden) and then lets exactly one branch turn on its own parts. A branch only needs to
    /// change what differs from this default.
    /// </summary>
    private void RefreshWeaponInfo()
    {
        BuyAttribute.SetActive(false);
        UpAttribute.SetActive(true);

        BtnBuy.SetActive(false);
        BtnEvo.SetActive(false);
        BtnUp.SetActive(false);
        UpgradeBtns.SetActive(false);
        BtnImbue.SetActive(false);

        MaxIcon.SetActive(false);
        MaxAttribute.SetActive(false);
        MaxAttributeImbue.SetActive(false);

        UpInfo.SetActive(true);
        EvoInfo.SetActive(false);
        MaxInfo.SetActive(false);

        UpInfoImbue.SetActive(true);
        MaxInfoImbue.SetActive(false);

        ModelUp.SetActive(true);
        ModelImbue.SetActive(true);

        RefreshCommonPart();
        // Branch order: unowned weapon shows buy; in the imbue view max or not-max imbue;
        // otherwise max level, then evolvable, then plain upgrade.
        if (weaponItem.Count <= 0)
        {
            RefreshBuyAttribute();
        }
        else
        {
            if (isShowImbueInfo)
            {
                if (equipMgrV2.IsImbueMax(weaponId))
                {
                    RefreshMaxImbue();
                }
                else
                {                    
                    RefreshUpImbue();
                }                
            }
            else
            {
                if (equipMgrV2.IsEquipMaxLevel(weaponId))
                {
                    RefreshMaxAttribute();
                }
                else
                {
                    if (equipMgrV2.IsEquipEvolvable(weaponId))
                    {
                        RefreshEvoAttribute();
                    }
                    else
                    {
                        RefreshUpgradeAttribute();
                    }
                }
            }
        }
        
    }

    private void RefreshCommonPart()
    {
        // Quality sprites follow evolution levels 1 to 3; any other value keeps whatever sprites
        // were set before. Level 3 also shows MaxIcon, which RefreshWeaponInfo had hidden.
        if (equipAttr.m_EvoLevel == 1)
        {
            ImageUtil.SetSprite(CurQuality, "jl_B");
            ImageUtil.SetSprite(NextQuality, "jl_A");
            ImageUtil.SetSprite(CurQualityImbue, "jl_B");
            ImageUtil.SetSprite(NextQualityImbue, "jl_B");
            ImageUtil.SetSprite(MaxImbueQuality, "jl_B");
        }
        else if (equipAttr.m_EvoLevel == 2)
        {
            ImageUtil.SetSprite(CurQuality, "jl_A");
            ImageUtil.SetSprite(NextQuality, "jl_S");
            ImageUtil.SetSprite(CurQualityImbue, "jl_A");
            ImageUtil.SetSprite(NextQualityImbue, "jl_A");
            ImageUtil.SetSprite(MaxImbueQuality, "jl_A");
        }
        else if (equipAttr.m_EvoLevel == 3)
        {
            ImageUtil.SetSprite(CurQuality, "jl_S");
            ImageUtil.SetSprite(NextQuality, "jl_S");
            MaxIcon.SetActive(true);
            ImageUtil.SetSprite(CurQualityImbue, "jl_S");
            ImageUtil.SetSprite(NextQualityImbue, "jl_S");
            ImageUtil.SetSprite(MaxImbueQuality, "jl_S");
        }

        SkillName.text = equipAttr.m_Skill.m_Name;
        ImageUtil.SetSprite(SkillIcon, equipAttr.m_Skill.skillSpriteName);
        // One-key evolve buttons appear only while the evolution level is below the maximum.
        BtnOneKeyEvoTop.SetActive(equipAttr.m_EvoLevel < equipAttr.GetMaxEvoLevel());
        BtnOneKeyEvoBott.SetActive(equipAttr.m_EvoLevel < equipAttr.GetMaxEvoLevel());
    }

    private void RefreshBuyAttribute()
    {
        BuyAttribute.SetActive(true);
        UpAttribute.SetActive(false);        
        nameText.text = weaponItem.name;        
        ImageUtil.SetSprite(WeaponQualityIcon, equipAttr.m_Config.QualityImg);
        TargetRoleName.text = ItemManager.instance.GetItem(equipAttr.m_Config.targetRoleId).name;
        desText.text = equipAttr.m_Config.m_EquipDescriptipn;
        BtnBuy.SetActive(true);
        BuyPrice.Refresh(equipAttr.m_Config.payConfigId);
        textBuyBtn.text = DataController.instance.GetButtonWord(false);
    }

    private void RefreshUpgradeAttribute()
    {
        ModelUp.SetActive(true);
        UpgradeBtns.SetActive(true);
        BtnUp.SetActive(true);
        // Builds the upgrade price from the upgrade item.
        PayPrice curPrice = new PayPrice(equipAttr.GetEquipUpgradeItem());
        UpgradePrice.Refresh(curPrice);
        int curLevel = weaponItem.Level;
        // The assignment inside the call turns curLevel into the star count within the current
        // tier. For example level 7 shows 2 stars, and the CD labels then show the values for 2
        // and 3.
        LevelStarts.UpdateHearts(curLevel = curLevel % 5);
        OneKeyEvoPriceTop.Refresh(equipAttr.GetOneKeyEvoPrice());
        OneKeyEvoPriceBott.Refresh(equipAttr.GetOneKeyEvoPrice());
        CurCD.text = equipAttr.GetSkillCD(curLevel) + LanguageManager.GetString("秒");
        NextCD.text = equipAttr.GetSkillCD(curLevel + 1) + LanguageManager.GetString("秒");

    }

    private void RefreshEvoAttribute()
    {
        UpInfo.SetActive(false);
        EvoInfo.SetActive(true);
        UpgradeBtns.SetActive(true);
        BtnEvo.SetActive(true);
        // An evolvable weapon has filled its tier, so all 5 stars are shown and the evolve button
        // replaces the upgrade one.
        LevelStarts.UpdateHearts(5);
        BtnEvo.SetActive(true);
        EvoPrice.Refresh(equipAttr.GetEvoPriceId());
        OneKeyEvoPriceTop.Refresh(equipAttr.GetOneKeyEvoPrice());
        OneKeyEvoPriceBott.Refresh(equipAttr.GetOneKeyEvoPrice());
    }

    private void RefreshMaxAttribute()
    {
        ModelUp.SetActive(false);
        UpInfo.SetActive(false);
        LevelStarts.UpdateHearts(5);
        // MaxAttribute is shown only on the first refresh after the upgrade event that reached
        // max; later refreshes leave it hidden.
        if (isFirstUpToMax)
        {
            isFirstUpToMax = false;
            MaxAttribute.SetActive(true);
        }
        MaxInfo.SetActive(true);
        // GetSkillCD is called with -1 for the max-level cooldown text.
        MaxCD.text = equipAttr.GetSkillCD(-1) + LanguageManager.GetString("秒");
    }


    private void RefreshUpImbue()
    {
        ModelImbue.SetActive(true);
        BtnImbue.SetActive(true);
        ImbueBtnLbl.text = LanguageManager.GetString("附 魔");
        CurDamage.text = equipMgrV2.GetCurBuffDamage(weaponId) + "";
        NextDamage.text = equipMgrV2.GetNextBuffDamage(weaponId) + "";
        OneKeyImbuePriceTop.Refresh(equipMgrV2.GetOneKeyImbuePrice(weaponId));
        OneKeyImbuePriceBott.Refresh(equipMgrV2.GetOneKeyImbuePrice(weaponId));
        int imbueLevel = equipMgrV2.GetImbueLevel(weaponId);
        // Same tier remainder as the upgrade stars: imbue level 8 shows 3 stars.
        LevelStartsImbue.UpdateHearts(imbueLevel = imbueLevel % 5);
        ImbuePrice.gameObject.SetActive(true);
        ImbuePrice.Refresh(equipMgrV2.GetImbueUpPrice(weaponId));
    }

    /// <summary>
    /// At max imbue the button stays visible but its price is hidden and its label changes.
    /// OnImbueClick then shows a tip instead of buying.
    /// </summary>
    private void RefreshMaxImbue()
    {
        UpInfoImbue.SetActive(false);
        ModelImbue.SetActive(false);
        LevelStartsImbue.UpdateHearts(5);
        if (isFirstImbueMax)
        {
            isFirstImbueMax = false;
            MaxAttributeImbue.SetActive(true);
        }        
        MaxInfoImbue.SetActive(true);
        MaxDamage.text = equipMgrV2.GetCurBuffDamage(weaponId) + "";
        BtnImbue.SetActive(true);
        ImbuePrice.gameObject.SetActive(false);
        ImbueBtnLbl.text = LanguageManager.GetString("已满级");
    }

    
    
    /// <summary>
    /// The model effect flag means max imbue in the imbue view and max level otherwise. Recording
    /// preWeaonId here is what changeLayout later compares against.
    /// </summary>
    private void RefreshModel()
    {
        bool showEffect = false;
        if (isShowImbueInfo)
        {
            showEffect = equipMgrV2.IsImbueMax(weaponId);
        }
        else
        {
            showEffect = equipMgrV2.IsEquipMaxLevel(weaponId);
        }
        DemoSceneManager.instance.PrevBox.CreateWeapon(weaponId, isShowImbueInfo, showEffect);
        preWeaonId = weaponId;
    }

    /// <summary>
    /// Three sprites per node: one for the selected id, one for other owned ids, one for unowned
    /// ids.
    /// </summary>
    private void RefreshNodels()
    {
        for (int i = 0; i < equipMgrV2.GetEquipCount(); i ++)
        {
            int equipId = equipMgrV2.EquipStartId + i;
            if (equipId == weaponId)
            {
                ImageUtil.SetSprite(Nodes[i], "xuanren_yuanquan3");
            }
            else
            {
                if (ItemManager.instance.GetItem(equipId).Count > 0)
                {
                    ImageUtil.SetSprite(Nodes[i], "xuanren_yuanquan2");
                }
                else
                {
                    ImageUtil.SetSprite(Nodes[i], "xuanren_yuanquan1");
                }
            }
        }
    }

    /// <summary>
    /// For buy and skill, showing plays the tween in reverse or snaps to from. For upgrade and
    /// imbue, showing plays forward or snaps to to. The tweens' from/to positions must match that
    /// orientation. With useAni false the section jumps straight to its end position.
    /// </summary>
    private void moveAttrPart(attrType attr, bool isShow, bool useAni)
    {
        switch (attr)
        {
            case attrType.buy:
                if (useAni)
                {
                    if (isShow)
                        BuyInfoAni.PlayReverse();
                    else
                        BuyInfoAni.PlayForward();
                }
                else
                {
                    if (isShow)
                        BuyInfoAni.transform.localPosition = BuyInfoAni.from;
                    else
                        BuyInfoAni.transform.localPosition = BuyInfoAni.to;
                }                
                break;
            case attrType.upgrade:
                if (useAni)
                {
                    if (isShow)
                    {
                        ModelUpAni.PlayForward();
                        MovePartUpgrade.PlayForward();
                    }                        
                    else
                    {
                        ModelUpAni.PlayReverse();
                        MovePartUpgrade.PlayReverse();
                    }
                }
                else
                {
                    if (isShow)
                    {
                        ModelUpAni.transform.localPosition = ModelUpAni.to;
                        MovePartUpgrade.transform.localPosition = MovePartUpgrade.to;
                    }
                    else
                    {
                        ModelUpAni.transform.localPosition = ModelUpAni.from;
                        MovePartUpgrade.transform.localPosition = MovePartUpgrade.from;
                    }
                }
                break;
            case attrType.imbue:
                if (useAni)
                {
                    if (isShow)
                    {
                        ModelImbueAni.PlayForward();
                        MovePartImbue.PlayForward();

                    }
                    else
                    {
                        ModelImbueAni.PlayReverse();
                        MovePartImbue.PlayReverse();
                    }
                }
                else
                {
                    if (isShow)
                    {
                        ModelImbueAni.transform.localPosition = ModelImbueAni.to;
                        MovePartImbue.transform.localPosition = MovePartImbue.to;
                    }
                    else
                    {
                        ModelImbueAni.transform.localPosition = ModelImbueAni.from;
                        MovePartImbue.transform.localPosition = MovePartImbue.from;
                    }
                }
                break;
            case attrType.skill:
                if (useAni)
                {
                    if (isShow)
                        SkillIconAni.PlayReverse();
                    else
                        SkillIconAni.PlayForward();
                }
                else
                {
                    if (isShow)
                        SkillIconAni.transform.localPosition = SkillIconAni.from;
                    else
                        SkillIconAni.transform.localPosition = SkillIconAni.to;
                }    

                break;
        }
    }

    private void CreateModel(Transform cPos, bool showEffect)
    {        
    }
    /// <summary>
    /// Only handled when the panel is active and on top. isFirstUpToMax is still updated from
    /// whichever equipment was upgraded before the id check.
    /// </summary>
    public void OnEquipUpCountChange(object sender, GameEvent evt)
    {
        if (!gameObject.activeSelf)
            return;
        if (UIManager.instance.GetTopPanel() != this.gameObject)
        {
            return;
        }
        EquipUpgradeEvent e = (EquipUpgradeEvent)evt;
        isFirstUpToMax = equipMgrV2.IsEquipMaxLevel(e.equipId);
        if (e.equipId == weaponId)
        {
            MusicManager.instance.PlayWeaponUpgrade(weaponId);
            UIManager.instance.showAlertTip(LanguageManager.GetString("升级成功"));
            int level = ItemManager.instance.GetItem(weaponId).Level;
            int index = 0;
            // Star flights run when the level remainder is 0, 2, 3 or 4, mapped to index 3, 0, 1,
            // 2. Level 7 gives 7 % 5 = 2 and index 0; level 10 gives 0 and index 3. A remainder of
            // 1 refreshes at once without a flight.
            if (level % 5 == 0 || (level % 5 > 1))
            {
                // A flight already in progress suppresses a new one; its OnStarMoveEnd refresh
                // picks up the latest level.
                if (!isStarAni)
                {
                    isStarAni = true;
                    index = (level % 5 == 0) ? 3 : level % 5 - 2;
                    MoveEndEffect.transform.localPosition = TargetPos[index];
                    MoveStarUp.SetActive(true);
                    StarPaths[index].Play();
                }
            }
            else
            {
                RefreshPage();
            }
        }        
    }

    /// <summary>
    /// Unlike the upgrade handler, this does not require the panel to be on top.
    /// </summary>
    public void OnEquipImbueUp(object sender, GameEvent evt)
    {
        if (!gameObject.activeSelf)
            return;
        EquipImbueUpEvent e = (EquipImbueUpEvent)evt;
        isFirstImbueMax = equipMgrV2.IsImbueMax(e.equipId);
        if (e.equipId == weaponId)
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("附魔成功"));
            int imbueLevel = equipMgrV2.GetImbueLevel(weaponId);
            int index = 0;
            // Same remainder-to-path mapping as upgrades. A one-key imbue skips the flight and
            // refreshes directly.
            if (imbueLevel % 5 == 0 || (imbueLevel % 5 > 1))
            {
                if (isOneKeyImbue)
                {
                    RefreshPage();
                    isOneKeyImbue = false;
                }
                else
                {
                    if (!isStarAni)
                    {
                        isStarAni = true;
                        index = (imbueLevel % 5 == 0) ? 3 : imbueLevel % 5 - 2;
                        MoveEndEffect.transform.localPosition = TargetPos[index];
                        MoveStarImbue.SetActive(true);
                        StarPathsImbue[index].Play();
                    }
                }
                
            }
            else
            {
                RefreshPage();
            }
        }
    }

    /// <summary>
    /// Animation callback: hides both star objects, replays the end effect, releases isStarAni and
    /// runs the refresh that the event handler deferred.
    /// </summary>
    public void OnStarMoveEnd()
    {
        MoveStarUp.gameObject.SetActive(false);
        MoveStarImbue.gameObject.SetActive(false);
        showUpEffect();
        isStarAni = false;
        RefreshPage();
    }

    void showUpEffect()
    {
        // Turning the effect off and on again re-activates it even when it is still active from
        // the previous flight.
        MoveEndEffect.SetActive(false);
        MoveEndEffect.SetActive(true);
    }

    public void OnClickSkill()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "技能按钮", "");
        // Passes the entry point and close callback along so the preview can return the same way
        // this panel would.
        PreviewPanel.Show(weaponId, PreviewType.预览武器, 500, enterFrom, closeCallback);
    }


    public void OnEvoEquip()
    {
        if (isStarAni)
        {
            return;
        }
        equipAttr.AddEvoLevel(PayPos.武器大师);
    }

    public void OneKeyUpgrade(string _pos)
    {
        // The log reads weaponItem before any check, so a weapon page must already be loaded.
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "一键满级按钮", "位置：" + _pos + "武器ID" + weaponItem.itemId);
        if (isStarAni)
        {
            return;
        }
            
        // Only an owned weapon can be one-key upgraded. The intent log records the current level
        // and the target level for the current evolution stage.
        if (weaponItem.Count > 0)
        {
            LogSender.SaveIntentPayInfo(PayReason.equip_upgrade, weaponId, weaponItem.Level, equipAttr.GetEvoTargetLevel(equipAttr.m_EvoLevel), PayPos.武器大师, "");
            equipAttr.OneKeyUpgradeEquip(PayPos.武器大师);
        }
    }

    public void OnOpenImbueUI()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "打开附魔界面按钮", "");
        moveAttrPart(attrType.skill, false, true);
        moveAttrPart(attrType.upgrade, false, true);
        moveAttrPart(attrType.imbue, true, true);
        // The flag must be set before RefreshPage so the refresh builds the imbue widgets and
        // model. ModelUp is hidden afterwards for max-level weapons because RefreshWeaponInfo
        // re-enables it.
        isShowImbueInfo = true;
        RefreshPage();
        if (equipMgrV2.IsEquipMaxLevel(weaponId))
            ModelUp.SetActive(false);
    }

    public void OnImbueClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "附魔按钮", "");
        if (isStarAni)
            return;
        if (equipMgrV2.IsImbueMax(weaponId))
        {
            UIManagerExtension.showMyTips(UIManager.instance, "已附魔至满级", true);
        }
        else
            equipMgrV2.BuyImbueLevel(weaponId);
    }

    public void OneKeyImbue(string _pos)
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "一键附魔按钮", "位置：" + _pos + "武器ID" + weaponItem.itemId);
        if (isStarAni)
            return;
        // The flag is set before the request so the resulting EquipImbueUpEvent takes the
        // direct-refresh path.
        isOneKeyImbue = true;        
        equipMgrV2.OneKeyImbue(weaponId);
    }

    public void OnBuyGift()
    {
        PayTools.BuyItem(1016, GiftPriceId, 1, PayPos.武器大师, new CallBack_Void_B(buyGiftResult));
    }

    private void buyGiftResult(bool result)
    {
        if (result)
        {
            // On success every equipment id in the range that is not yet owned gets one copy, and
            // ids already owned are left as they are. The panel then reopens on the first weapon.
            for (int i = equipMgrV2.EquipStartId; i < equipMgrV2.EquipStartId + equipMgrV2.GetEquipCount(); i++)
            {
                if (ItemManager.instance.GetItem(i).Count <= 0)
                    ItemManager.instance.AddItem(i, 1);
            }

            UIManager.instance.showAlertTip(LanguageManager.GetString("恭喜你获得武器大礼包"));
            Show(equipMgrV2.EquipStartId, OpenUIFrom.UISelectRole);
        }
    }

    /// <summary>
    /// Label on the buy button, set in RefreshBuyAttribute.
    /// </summary>
    public Text textBuyBtn;
}
