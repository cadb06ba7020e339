/*
 * Stages one preview at a time in the menu scene. Each Show method first calls Open, which runs
 * Reset to clear every anchor and camera and then turns on the preview camera, before it
 * instantiates the new model. ShowRobotGift calls Reset directly and uses its own camera instead.
 * Role-based previews go through ShowRoleModel and play an animation only when the prefab has a
 * UIAnimatorControl. CreateWeapon stands apart: it clears only the weapon anchor and leaves the
 * cameras as they are.
 */
using UnityEngine;

/// <summary>
/// 菜单 3D 场景里的预览台（DemoSceneManager.PrevBox）：用自己的相机展示角色、武器技能、神光棒技能、宠物、机甲礼包；
/// 武器界面的武器模型也由它创建；Reset 收起
/// </summary>
public class PreviewBox : MonoBehaviour
{
    [HowinInspectorLabel("预览相机")]
    public Camera prevCamera;
    [HowinInspectorLabel("角色位置")]
    public Transform rolePos;
    [HowinInspectorLabel("宠物位置")]
    public Transform petPos;
    [HowinInspectorLabel("机甲礼包位置")]
    public Transform robotPos;
    [HowinInspectorLabel("机甲礼包相机")]
    public Camera robotGiftCamera;
    [HowinInspectorLabel("神光棒技能打的障碍物位置")]
    public Transform[] ObstaclePos;

    public void ShowRole(int roleId)
    {
        UIAnimatorControl ani = ShowRoleModel(roleId);
        if (ani != null)
        {
            // The animation index is the role's offset from RoleStartId, so role 102 plays index
            // 2.
            ani.PlaySelect(roleId - RoleManager.RoleStartId);
        }
    }

    /// <summary>
    /// 武器所属角色放出武器技能
    /// </summary>
    public void ShowWeapon(int weaponId)
    {
        UIAnimatorControl ani = ShowRoleModel(EquipManagerV2.instance.GetEquipConfig(weaponId).targetRoleId);
        if (ani != null)
        {
            ani.PlayPlayerWeaponSkillAni();
        }
    }

    /// <summary>
    /// 神光棒所属角色对着障碍物放神光棒技能
    /// </summary>
    public void ShowDevice(int deviceId)
    {
        UIAnimatorControl ani = ShowRoleModel(DeviceManager.instance.GetDeviceConfig(deviceId).targetRoleId);
        foreach (Transform pos in ObstaclePos)
        {
            // Obstacles are spawned after the role, one per anchor. A UIObstacleCtr is added only
            // when the prefab has none anywhere in its hierarchy.
            GameObject obstacle = pos.AddChild(Resources.Load("Obstacles/UIObstacle") as GameObject);
            if (obstacle.GetComponentInChildren<UIObstacleCtr>() == null)
            {
                obstacle.AddComponent<UIObstacleCtr>();
            }
        }
        if (ani != null)
        {
            ani.PlayDeviceSkill(deviceId);
        }
    }

    public void ShowPet(int petId)
    {
        Open();
        // The UI model type puts the pet on the UI layer, and the pet plays its select animation
        // without sound.
        GameObject pet = PetModelManager.SharedPetModelManager().GetPetModel(petId, ModelType.UI);
        pet.transform.SetParentAndInit(petPos);
        PetAnimsCtrl petCtrl = pet.GetComponent<PetAnimsCtrl>();
        if (petCtrl != null)
        {
            petCtrl.PlayUISelect(petId, false);
        }
    }

    /// <summary>
    /// 机甲礼包：展示机甲模型
    /// </summary>
    public void ShowRobotGift()
    {
        // This calls Reset rather than Open, so the preview camera stays off and only the gift
        // camera shows.
        Reset();
        GameObject robot = UIArmorManager.instance.GetLevelModel(1, 0);
        robot.transform.SetParentAndInit(robotPos);
        ShowRobotGiftCamera();
    }

    public void ShowRobotGiftCamera()
    {
        robotGiftCamera.gameObject.SetActive(true);
    }

    public void HideRobotGiftCamera()
    {
        robotGiftCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// 武器界面的武器模型：放在 DemoSceneManager.weaponPos，按进化品质、附魔、满级特效
    /// </summary>
    public void CreateWeapon(int weaponId, bool isImbue, bool showEffect)
    {
        Transform pos = DemoSceneManager.instance.weaponPos.transform;
        // Old weapon models are cleared first, so only one stays under the anchor.
        pos.DeleteAllChild();
        UIWeaponModelController ctrl = EquipManagerV2.instance.GetEquipModel(weaponId, pos).GetComponent<UIWeaponModelController>();
        ctrl.ShowEvoState((WeaponEvoQuality)EquipManagerV2.instance.GetEquipAttribute(weaponId).m_EvoLevel);
        ctrl.ShowImbue(isImbue);
        ctrl.SetPars(showEffect);
    }

    /// <summary>
    /// 收起预览：清空各位置（连同角色放出的技能体），关预览相机
    /// </summary>
    public void Reset()
    {
        // The role is looked up before rolePos is cleared, so its skill controllers can be reset
        // while it still exists.
        UIAnimatorControl role = rolePos.GetComponentInChildren<UIAnimatorControl>();
        if (role != null)
        {
            role.ResetDeviceSkillCtr();
            role.ResetWeaponSkillCtr();
        }
        rolePos.DeleteAllChild();
        petPos.DeleteAllChild();
        robotPos.DeleteAllChild();
        foreach (Transform pos in ObstaclePos)
        {
            pos.DeleteAllChild();
        }
        prevCamera.gameObject.SetActive(false);
        robotGiftCamera.gameObject.SetActive(false);
    }

    private void Open()
    {
        Reset();
        prevCamera.gameObject.SetActive(true);
    }

    private UIAnimatorControl ShowRoleModel(int roleId)
    {
        Open();
        // AddChild receives the prefab from GetRoleModelWithWeapon. If the result has no
        // UIAnimatorControl, null is returned and the callers skip the animation.
        GameObject role = rolePos.AddChild(RoleManager.instance.GetRoleModelWithWeapon(roleId));
        return role.GetComponent<UIAnimatorControl>();
    }
}
