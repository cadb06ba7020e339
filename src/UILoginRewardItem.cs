/*
 * Displays one day's reward slot. Init sets the claimed marker, icon and localized name.
 * CreateModel clears its three anchors and, when the item ID falls in the role, pet or weapon
 * range, spawns a 3D preview in place of the icon. ShowGetRewardAni flies a shrinking copy of the
 * icon toward a target point.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILoginRewardItem : MonoBehaviour
{
    public GameObject HasGetObj;
    public Image Icon;
    public Text rewardName;
    public Transform RolePos;
    public Transform PetPos;
    public Transform WeaponPos;
    public void Init(UILoginRewardConfig config,int itemState) {
        // Only state 2 shows the claimed marker; states 0 and 1 look the same here.
        HasGetObj.SetActive(itemState == 2);
        // The icon is re-enabled because an earlier CreateModel call may have hidden it; callers
        // must run Init before CreateModel for the model to replace it.
        Icon.gameObject.SetActive(true);
        ImageUtil.SetSprite(Icon, config.SpriteName);
        rewardName.text = LanguageManager.GetString(config.Name);
    }

    /// <summary>
    /// Copies the icon as a child, then over 1 second moves it by target minus this item's
    /// localPosition and scales it to zero, destroying the copy when the move completes.
    /// </summary>
    public void ShowGetRewardAni(Vector3 target) {
        GameObject aniObj = transform.AddChild(Icon.gameObject, 1f);
        aniObj.transform.DOLocalMove(target- transform.localPosition, 1).OnStepComplete(() => DestroyAniObj(aniObj));
        aniObj.transform.DOScale(Vector3.zero, 1);
    }

    void DestroyAniObj(GameObject aniObj) {
        // The copy may already be gone by the time the tween completes.
        if (aniObj != null) {
            Destroy(aniObj);
        }
    }

    public void CreateModel(int itemid)
    {
        // Anchors are optional, and all are cleared first so repeated refreshes do not stack
        // models.
        if (RolePos != null)
            RolePos.DeleteAllChild();
        if(PetPos!=null)
            PetPos.DeleteAllChild();
        if (WeaponPos != null)
            WeaponPos.DeleteAllChild();
        GameObject aniObj;
        UIAnimatorControl control;
        //创建 选择角色 模型 
        if (itemid >= RoleManager.RoleStartId && itemid < RoleManager.RoleStartId + RoleManager.instance.GetRoleCount())
        {
            aniObj = RolePos.AddChild(RoleManager.instance.GetRoleModelWithWeapon(itemid), 1f);
            // Moves the whole spawned hierarchy onto the layer named UI.
            aniObj.SetRecursivelyLayer( LayerMask.NameToLayer ("UI"));
            control = aniObj.GetComponent<UIAnimatorControl>();
            control.PlaySelectNow(itemid - RoleManager.RoleStartId);
            Icon.gameObject.SetActive(false);
        }
        //创建 宠物 模型
        else if (itemid >= PetManager.PetStartId && itemid < PetManager.PetStartId + PetManager.SharedPetManager().GetPetCount())
        {
            aniObj = PetModelManager.SharedPetModelManager().GetPetModel(itemid, ModelType.UIAnim);
            aniObj.transform.SetParentAndInit(PetPos);
            PetAnimsCtrl petController = aniObj.GetComponent<PetAnimsCtrl>();
            // Pet models without a PetAnimsCtrl are shown without playing the select animation.
            if (petController != null)
                petController.PlayUISelect(itemid, false);
            Icon.gameObject.SetActive(false);
        }
        //创建武器
        else if (itemid >= EquipManagerV2.instance.EquipStartId && itemid < EquipManagerV2.instance.EquipStartId + EquipManagerV2.instance.GetEquipCount())
        {
            // A weapon is previewed in the hands of the role with the same offset: the third
            // weapon, offset 2, is shown on role RoleStartId + 2.
            int itemIndex = itemid - EquipManagerV2.instance.EquipStartId;
            int roleid = itemIndex + RoleManager.RoleStartId;	
            aniObj = WeaponPos.AddChild(RoleManager.instance.GetRoleModelWithWeapon(roleid),1f);
            aniObj.SetRecursivelyLayer ( LayerMask.NameToLayer ("UI"));
            control = aniObj.GetComponent<UIAnimatorControl>();
            control.EquipWeapon(false);
            control.PlaySelectNow(roleid - RoleManager.RoleStartId);
            Icon.gameObject.SetActive(false);
        }
    }
}
