/*
 * Shows a role with its weapon and offers a one-key upgrade to the role's max level. Show sets
 * roleId on the singleton, and initPage plays the opening tween, fills the name and prices, builds
 * both models and starts showFightValue. That coroutine waits out the opening tween, then counts
 * the shown fight value up to its target. A successful purchase grants the role's equip if
 * missing, plays the closing tween and opens RolesPanel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PushOneKeyPanel : MonoBehaviour
{
    private const string Name = "PushOneKeyPanel";
    private static PushOneKeyPanel instance;
    #region Components
    public Text RoleName;
    public Transform RolePos;
    public PriceItem OneKeyPrice;
    public UI_SpriteLabel FightValueLbl;
    public Transform WeaponPos;
    #endregion

    private int roleId;                         // 角色ID
    private SimpleTweenAni[] panelAnis;

    /// <summary>
    /// curFgValue is what the label shows; showFightValue moves it toward targetFgValue.
    /// </summary>
    private int curFgValue;         // 战力值显示
    private int targetFgValue;
    [HowinInspectorLabel("战力值滚动速度")]
    public int FightValueChangeSpeed = 1;
    public PriceItem OneKeyUpPrice;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int roleId, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.roleId = roleId;
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void initPage()
    {
        // Tweens are read from this GameObject on each open: index 0 plays on open and index 1 on
        // close.
        panelAnis = GetComponents<SimpleTweenAni>();
        if (panelAnis != null && panelAnis.Length > 0)
        {
            panelAnis[0].PlayForward();
        }
        Item roleItem = ItemManager.instance.GetItem(roleId);
        RoleName.text = roleItem.name;
        OneKeyPrice.Refresh(RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice);
        OneKeyUpPrice.Refresh(RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice);

        curFgValue = 0;
		// The target is the base fight value at the role's current level, and the display restarts
		// from 0 on every Show.
		targetFgValue = (int)RolePropertyManager.instance.GetFightValueConfig(roleId).GetBaseValue(roleItem.Level);
        FightValueLbl.ShowContent("0");
        createModel();
        
        StartCoroutine("showFightValue");

    }

    public void OnBuyClick()
    {
        int OneKeyPriceId = RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice;
        // Payment starts only below max level; at max level the click does nothing.
        if (ItemManager.instance.GetItem(roleId).Level < RoleManager.instance.GetRoleMaxLevel())
        {
            PayTools.UpgradeMaxLevel(roleId, RoleManager.instance.GetRoleMaxLevel(), OneKeyPriceId, PayPos.模型界面, OnBuyResult);
        }
    }

    private void OnBuyResult(bool result)
    {
        if (result)
        {
            int equipId = EquipManagerV2.instance.GetEquipidByRole(roleId);
            // The role's equip is added only when its count is exactly 0, so an owned equip is not
            // duplicated.
            if (ItemManager.instance.GetItem(equipId).Count == 0)
                ItemManager.instance.AddItem(equipId, 1);
            OnClose();
            RolesPanel.Show(roleId, true);
        }
    }

    void createModel()
    {
        UI_TransformExtension.DeleteAllChild(RolePos);
        GameObject roleObject = UI_TransformExtension.AddChild(RolePos, RoleManager.instance.GetRoleModelWithWeapon(roleId), 1f);
        // Puts the role model and all its children on the "UI" layer; the weapon model below gets
        // the same treatment.
        UI_TransformExtension.SetRecursivelyLayer(roleObject, LayerMask.NameToLayer("UI"));
        UIAnimatorControl animator = roleObject.GetComponent<UIAnimatorControl>();
        // roleId minus RoleStartId gives the zero-based role index that PlaySelect takes.
        animator.PlaySelect(roleId - RoleManager.RoleStartId, true, true, true);

        UI_TransformExtension.DeleteAllChild(WeaponPos);
        int equipId = EquipManagerV2.instance.GetEquipidByRole(roleId);
        GameObject weapon = EquipManagerV2.instance.GetEquipModel(equipId, WeaponPos);
        UI_TransformExtension.SetRecursivelyLayer(weapon, LayerMask.NameToLayer("UI"));
        UIWeaponModelController mController = weapon.GetComponent<UIWeaponModelController>();
        mController.SetPars(false);
    }

    public void OnClose()
    {
        if (panelAnis != null && panelAnis.Length > 0)
        {
            panelAnis[1].PlayForward();
        }
    }

    IEnumerator showFightValue()
    {
        yield return new WaitForSeconds(panelAnis[0].duration);
        while (curFgValue < targetFgValue)
        {
            curFgValue += FightValueChangeSpeed;
            if (curFgValue > targetFgValue)
                curFgValue = targetFgValue;
            FightValueLbl.ShowContent(curFgValue + "");
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// The only path in this class to Hide, since OnClose plays the closing tween without hiding.
    /// </summary>
    public void CloseDelay()
    {
        Hide();
    }
}
