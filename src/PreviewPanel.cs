/*
 * Previews a device, pet or weapon item. Show stores the item id, preview type, entry source and
 * callback on the singleton, then initPage fills the labels and buy button and starts initDelay.
 * initDelay plays the open tweens, places the model in the scene's preview box and schedules its
 * skill sound. OnBuyClick either buys the item or starts a one-key upgrade, and the four listeners
 * added in Awake refresh the button as counts and levels change. Closing reverses the tweens and
 * resets the preview box. Unless the panel came from game levels, closing also reopens the pet or
 * weapon chooser it came from.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class PreviewPanel : MonoBehaviour {


    /// <summary>
    /// Start, hold and end positions passed to showMyTips for every toast this panel raises.
    /// </summary>
    Vector3 tFromPos = new Vector3(0f, 270f, -800f);
    Vector3 tStayPos = new Vector3(0f, 440, -800);
    Vector3 tToPos = new Vector3(0, 570, -800);


    public const string Name = "PreviewPanel";  // 面板名称
    /// <summary>
    /// Assigned in Awake. The static Show and Hide reach the panel only through it, so the panel
    /// must be awake before Show runs.
    /// </summary>
    private static PreviewPanel instance;
    public Text ItemName;
    public Text SkillName;
    public GameObject PreWindow;
    /// <summary>
    /// When true, opening and closing wait for the OpenAnis tweens, and the first tween's duration
    /// sets the wait.
    /// </summary>
    [HowinInspectorLabel("动画过渡")]
    public bool UseAni;
    public SimpleTweenAni[] OpenAnis;
    public GameObject BuyBtn;
    public Text BtnText;
    public PriceItem BuyPrice;
    /// <summary>
    /// Per-item delays before the skill sound plays, indexed by item id minus an offset per type:
    /// 300 for devices, PetManager.PetStartId for pets, 850 for weapons. Each array needs an entry
    /// for every previewable id of its type. Example: device id 303 reads
    /// shenggaungbangAudioWaitTime[3].
    /// </summary>
    public float[] shenggaungbangAudioWaitTime;
    public float[] petAudioWaitTime;
    public float[] weaponAudioWaitTime;

    private int tItemId;
    private PreviewType pType;
    private OpenUIFrom enterFrom;
    private CallBack_Void gameRunCallback;
    /// <summary>
    /// Skill index read from PetChooseUI when a pet preview opens outside game levels. It is handed
    /// back on close so the chooser keeps the same skill selected.
    /// </summary>
    private int petSkillIndex;


    void Awake()
    {
        // The listeners keep the button current while the panel is open. OnDestroy removes the
        // same four handlers.
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgrade);
        GameEventDispatcher.addListener("PetUpgradeChangeEventTag", OnPetUpCountChange);
        GameEventDispatcher.addListener("EquipUpgradeEvent", OnEquipUpgrade);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgrade);
        GameEventDispatcher.removeListener("PetUpgradeChangeEventTag", OnPetUpCountChange);
        GameEventDispatcher.removeListener("EquipUpgradeEvent", OnEquipUpgrade);
    }

    public static void Show(int _itemid, PreviewType pType, int depth = 0, OpenUIFrom _from = OpenUIFrom.UISelectRole, CallBack_Void _gameRunCallback = null)
    {
        // The panel is shown first, then the fields are stored, and only then does initPage read
        // them.
        UIManager.instance.ShowPanel(Name, depth);
        instance.tItemId = _itemid;
        instance.pType = pType;
        instance.enterFrom = _from;
        instance.gameRunCallback = _gameRunCallback;
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    private void initPage()
    {
        // Every type shows the item name; SkillName comes from the config that matches the type.
        ItemName.text = ItemManager.instance.GetItem(tItemId).name;
        switch (pType)
        {
            case PreviewType.预览神光棒:
                SkillName.text = DeviceManager.instance.GetDeviceConfig(tItemId).SkillName;
                refreshDeviceInfo();
                break;
            case PreviewType.预览宠物:
                // Entered from game levels, the pet label uses a localized string and PetChooseUI
                // is not asked, so petSkillIndex keeps whatever value it last held.
                if (enterFrom == OpenUIFrom.GameLevels)
                    SkillName.text = LanguageManager.GetString("宠物");
                else
                {
                    petSkillIndex = PetChooseUI.instance.getCurSkillIndex();
                    SkillName.text = PetManager.SharedPetManager().GetPetSkills(tItemId)[petSkillIndex].m_Name;
                }
                refreshPetInfo();
                break;
            case PreviewType.预览武器:
                SkillName.text = EquipManagerV2.instance.GetEquipAttribute(tItemId).m_Skill.m_Name;
                refreshWeaponInfo();
                break;
        }
        StartCoroutine("initDelay");
    }

    /// <summary>
    /// Chooses the label and price from ownership and evolution level. A count of 0 or less offers
    /// purchase, an owned pet below max evolution offers one-key evolve, and a maxed pet hides the
    /// price.
    /// </summary>
    private void refreshPetInfo()
    {
        Item tItem = ItemManager.instance.GetItem(tItemId);
        if (tItem.Count <= 0)
        {
            BtnText.text = LanguageManager.GetString("立即购买");
            BuyPrice.Refresh(getPriceId());
        }
        else
        {
            PetAttribute tPA = PetManager.SharedPetManager().GetPetAttribute(tItemId);
            if (tPA.m_EvoLevel < tPA.GetMaxEvoLevel())
            {
                BtnText.text = LanguageManager.GetString("一键进化");
                BuyPrice.Refresh(getPriceId());
            }
            else
            {
                BtnText.text = LanguageManager.GetString("已满级");
                BuyPrice.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same three-way choice as the pet case, but the max test is DeviceManager.IsDeviceMaxLevel
    /// rather than evolution levels.
    /// </summary>
    private void refreshDeviceInfo()
    {
        Item tItem = ItemManager.instance.GetItem(tItemId);
        if (tItem.Count <= 0)
        {
            BtnText.text = LanguageManager.GetString("立即购买");
            BuyPrice.Refresh(getPriceId());
        }
        else
        {
            if (!DeviceManager.instance.IsDeviceMaxLevel(tItemId))
            {
                BtnText.text = LanguageManager.GetString("一键满级");
                BuyPrice.Refresh(getPriceId());
            }
            else
            {
                BtnText.text = LanguageManager.GetString("已满级");
                BuyPrice.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Weapon version, comparing the EquipAttribute evolution level against its max.
    /// </summary>
    private void refreshWeaponInfo()
    {
        Item tItem = ItemManager.instance.GetItem(tItemId);
        if (tItem.Count <= 0)
        {
            BtnText.text = LanguageManager.GetString("立即购买");
            BuyPrice.Refresh(getPriceId());
        }
        else
        {
            EquipAttribute tEA = EquipManagerV2.instance.GetEquipAttribute(tItemId);
            if (tEA.m_EvoLevel < tEA.GetMaxEvoLevel())
            {
                BtnText.text = LanguageManager.GetString("一键进化");
                BuyPrice.Refresh(getPriceId());
            }
            else
            {
                BtnText.text = LanguageManager.GetString("已满级");
                BuyPrice.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator initDelay()
    {
        // Waits one frame after initPage before touching the window and the preview box.
        yield return null;
        if (UseAni)
        {
            // The window stays hidden while the open tweens play and returns only after the model
            // is placed, at the end of the frame.
            PreWindow.SetActive(false);
            foreach (var item in OpenAnis)
                item.PlayForward();
            yield return new WaitForSeconds(OpenAnis[0].duration);
        }
        switch (pType)
        {
            case PreviewType.预览神光棒:
                DemoSceneManager.instance.PrevBox.ShowDevice(tItemId);
                // The sound index and the wait-time index use the same offset id, so the clip and
                // its delay stay paired.
                StartCoroutine(PlayPreviewAudio("神光棒技能音效组", tItemId - 300, shenggaungbangAudioWaitTime[tItemId - 300]));
                break;
            case PreviewType.预览宠物:
                DemoSceneManager.instance.PrevBox.ShowPet(tItemId);
                StartCoroutine(PlayPreviewAudio("宠物技能音效组", tItemId - PetManager.PetStartId, petAudioWaitTime[tItemId - PetManager.PetStartId]));
                break;
            case PreviewType.预览武器:
                DemoSceneManager.instance.PrevBox.ShowWeapon(tItemId);
                StartCoroutine(PlayPreviewAudio("武器技能音效组", tItemId - 850, weaponAudioWaitTime[tItemId - 850]));
                break;
        }
        yield return new WaitForEndOfFrame();
        PreWindow.SetActive(true);
    }

    /// <summary>
    /// Waits time seconds, then plays clip index from the named group as a one-shot UI sound.
    /// </summary>
    IEnumerator PlayPreviewAudio(string voice, int index, float time)
    {
        yield return new WaitForSeconds(time);
        MusicManager.PlayOneShotUI(voice, true, index);
    }

    public void OnClose()
    {
        StartCoroutine("closeDelay");
    }

    IEnumerator closeDelay()
    {
        // The window and preview model go first, so the model is gone before the reverse tweens
        // run.
        PreWindow.SetActive(false);
        DemoSceneManager.instance.PrevBox.Reset();
        if (UseAni)
        {

            foreach (var item in OpenAnis)
                item.PlayReverse();
            yield return new WaitForSeconds(OpenAnis[0].duration);
        }
        // From game levels, or for a device, the panel only hides. Pets and weapons reopen their
        // chooser with the stored entry source and callback.
        if (enterFrom != OpenUIFrom.GameLevels)
        {
            switch (pType)
            {
                case PreviewType.预览神光棒:
                    break;
                case PreviewType.预览宠物:
                    PetChooseUI.Show(tItemId, enterFrom, 0, gameRunCallback);
                    // Runs after Show and restores the skill index saved when the preview opened.
                    PetChooseUI.instance.setCurSkillIndex(petSkillIndex);
                    break;
                case PreviewType.预览武器:
                    DemoWeaponUI.Show(tItemId, enterFrom, 0, gameRunCallback);
                    break;
                default:
                    break;
            }
        }
        PreviewPanel.Hide();
    }

    /// <summary>
    /// Returns the purchase price id when the count is 0 or less, otherwise the one-key upgrade
    /// price id. It stays 0 if pType matches none of the three cases.
    /// </summary>
    private int getPriceId()
    {
        int tPriceId = 0;
        switch (pType)
        {
            case PreviewType.预览神光棒:
                if (ItemManager.instance.GetItem(tItemId).Count <= 0)
                    tPriceId = DeviceManager.instance.GetDeviceConfig(tItemId).payConfigId;
                else
                    tPriceId = DeviceManager.instance.GetDeviceConfig(tItemId).OneKeyPriceID;
                break;
            case PreviewType.预览宠物:
                if (ItemManager.instance.GetItem(tItemId).Count <= 0)
                    tPriceId = PetManager.SharedPetManager().GetPetAttribute(tItemId).m_Config.payConfigId;
                else
                    tPriceId = PetManager.SharedPetManager().GetPetAttribute(tItemId).GetOneKeyEvoPrice();
                break;
            case PreviewType.预览武器:
                if (ItemManager.instance.GetItem(tItemId).Count <= 0)
                    tPriceId = EquipManagerV2.instance.GetEquipAttribute(tItemId).m_Config.payConfigId;
                else
                    tPriceId = EquipManagerV2.instance.GetEquipAttribute(tItemId).GetOneKeyEvoPrice();
                break;
        }
        return tPriceId;
    }

    /// <summary>
    /// Follows the same branches as the refresh methods: unowned items go to PayTools.BuyItem at
    /// the purchase price, owned items below max start the one-key upgrade, and maxed items do
    /// nothing.
    /// </summary>
    public void OnBuyClick()
    {
        switch (pType)
        {
            case PreviewType.预览宠物:
                Item petItem = ItemManager.instance.GetItem(tItemId);
                if (petItem.Count <= 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "预览物品界面", "购买按钮", "宠物" + petItem.name);
                    PayTools.BuyItem(tItemId, getPriceId(), 1, PayPos.预览面板);
                }
                else
                {
                    PetAttribute tPA = PetManager.SharedPetManager().GetPetAttribute(tItemId);
                    if (tPA.m_EvoLevel < tPA.GetMaxEvoLevel())
                    {
                        AldeniaManager.instance.logSender.SendPageLog(false, "预览物品界面", "一键满级按钮", "宠物" + petItem.name);
                        // Records pay intent with the current item level and the target that
                        // GetEvoTargetLevel gives for the current evolution level, then runs the
                        // upgrade.
                        LogSender.SaveIntentPayInfo(PayReason.Evo, tItemId, petItem.Level, tPA.GetEvoTargetLevel(tPA.m_EvoLevel), PayPos.预览面板, "");
                        tPA.OneKeyUpgradePet(PayPos.预览面板);
                    }
                }
                break;
            case PreviewType.预览神光棒:
                Item device = ItemManager.instance.GetItem(tItemId);
                if (device.Count <= 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "预览物品界面", "购买按钮", "神光棒" + device.name);
                    PayTools.BuyItem(tItemId, getPriceId(), 1, PayPos.预览面板);
                }
                else
                {
                    if (!DeviceManager.instance.IsDeviceMaxLevel(tItemId))
                    {
                        AldeniaManager.instance.logSender.SendPageLog(false, "预览物品界面", "一键满级按钮", "神光棒" + device.name);
                        DeviceConfig tDC = DeviceManager.instance.GetDeviceConfig(tItemId);
                        // Devices skip the intent record and upgrade straight to
                        // DeviceManager.DeviceMaxLevel at the config's OneKeyPriceID.
                        PayTools.UpgradeMaxItem(tItemId, tDC.OneKeyPriceID, DeviceManager.instance.DeviceMaxLevel, PayPos.预览面板);
                    }
                }
                break;
            case PreviewType.预览武器:
                Item tEI = ItemManager.instance.GetItem(tItemId);
                if (tEI.Count <= 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "预览物品界面", "购买按钮", "武器" + tEI.name);
                    PayTools.BuyItem(tItemId, getPriceId(), 1, PayPos.预览面板);
                }
                else
                {
                    EquipAttribute tEA = EquipManagerV2.instance.GetEquipAttribute(tItemId);
                    if (tEA.m_EvoLevel < tEA.GetMaxEvoLevel())
                    {
                        AldeniaManager.instance.logSender.SendPageLog(false, "预览物品界面", "一键满级按钮", "武器" + tEI.name);
                        LogSender.SaveIntentPayInfo(PayReason.Evo, tItemId, tEI.Level, tEA.GetEvoTargetLevel(tEA.m_EvoLevel), PayPos.预览面板, "");
                        tEA.OneKeyUpgradeEquip(PayPos.预览面板);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Events for other items are ignored. For the previewed item it shows a toast, then acts on
    /// the tag: pet and device refresh the button, and equip closes the panel, which returns to the
    /// weapon chooser unless opened from game levels.
    /// </summary>
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent changeEvent = (ItemCountChangeEvent)evt;
        if ((int)changeEvent.itemId == tItemId)
        {
            Item tItem = ItemManager.instance.GetItem(tItemId);
            UIManager.instance.showMyTips("恭喜你获得" + tItem.name, true, tFromPos, tStayPos, tToPos);
            if(tItem.tag == "pet") refreshPetInfo();
            if (tItem.tag == "device") refreshDeviceInfo();
            if (tItem.tag == "equip") OnClose();
        }
    }

    private void OnPetUpCountChange(object sender, GameEvent evt)
    {
        PetUpgradeChangeEvent petEvent = (PetUpgradeChangeEvent)evt;
        // Only the previewed pet triggers a toast and a button refresh, so after an evolve the
        // label can move on to the max-level state.
        if (petEvent.petId == tItemId)
        {
            UIManager.instance.showMyTips("进化成功", true, tFromPos, tStayPos, tToPos);
            refreshPetInfo();
        }
    }

    /// <summary>
    /// Only items tagged "device" respond; any other tag is ignored.
    /// </summary>
    private void OnItemUpgrade(object sender, GameEvent evt)
    {
        ItemUpgradeEvent itemEvent = (ItemUpgradeEvent)evt;
        if ((int)itemEvent.itemId == tItemId)
        {
            Item tItem = ItemManager.instance.GetItem(tItemId);
            if (tItem.tag == "device")
            {
                UIManager.instance.showMyTips("已满级", true, tFromPos, tStayPos, tToPos);
                refreshDeviceInfo();
            }
        }
    }

    private void OnEquipUpgrade(object sender, GameEvent evt)
    {
        EquipUpgradeEvent equipEvent = (EquipUpgradeEvent)evt;
        // Refreshes the weapon button so a finished evolve shows the max-level state.
        if (equipEvent.equipId == tItemId)
        {
            UIManager.instance.showMyTips("进化成功", true, tFromPos, tStayPos, tToPos);
            refreshWeaponInfo();
        }
    }
}
