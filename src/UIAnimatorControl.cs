/*
 * Drives a 3D character model shown in UI screens by setting triggers and parameters on two
 * Animators. The body animator and the shader animator both come from the first
 * SkinnedMeshRenderer found under this object in Awake. It also toggles particle groups, weapon
 * and wing objects, and runs timed coroutines that stage skill showcases from reusable projectile
 * instances. For the select intro, a shader trigger is set first and the body waits for
 * ShaderAniOver to fire its "ShaderAniOver" trigger. PlaySelectNow and PlayWingSelect(isPlayNow
 * true) set that trigger at once instead. Both skill coroutines share the timer field, and both
 * skill entry points store a callback in OnSkillAniEnd.
 */
using Analytics;
using DG.Tweening;
using LitJson;
using OpenEggSystem;
using RowingUI;
using ServerModels;
using ShopSystem;
using SocialModels;
using System;
using System.Collections;
using System.Collections.Generic;
using UILib;
using UnityEngine;

/// <summary>
/// 负责控制3d角色的动作和状态改变动画
/// </summary>
public partial class UIAnimatorControl : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this with the first Animator found in children, so any value set in the
    /// inspector is replaced.
    /// </summary>
    public Animator animator;
    /// <summary>
    /// Animator on the same GameObject as the first SkinnedMeshRenderer in children. It may be
    /// null, which is why most calls to it are guarded.
    /// </summary>
    public Animator shaderAni;
    /// <summary>
    /// Last aniId passed to PlaySelect or PlaySelectNow. ShowRoleEffect loads the resource numbered
    /// roleIndex + 1, so 0 loads "RoleEffect1".
    /// </summary>
    private int roleIndex = 0;
    /// <summary>
    /// Set only by ShowEffect and never cleared here; until then ShowRoleEffect does nothing.
    /// </summary>
    private bool showEffect = false;
    [HowinInspectorLabel("武器")]
    public GameObject[] weaponObjs;
    [HowinInspectorLabel("武器位置")]
    public WeaponPos wPos = WeaponPos.无武器;
    [HowinInspectorLabel("空手特效")]
    public GameObject[] rolePars;
    [HowinInspectorLabel("空手特效延迟")]
    public float RolePartiDelyTime;
    [HowinInspectorLabel("武器特效")]
    public GameObject[] weaponPars;
    [HowinInspectorLabel("武器特效延迟")]
    public float WeaponPartiDelayTime;

    [HowinInspectorLabel("升级特效")]
    public GameObject upgradePat;

    [HowinInspectorLabel("翅膀动画控制器")]
    public Animator WingAniCtr;
    [HowinInspectorLabel("翅膀特效")]
    public GameObject[] WingPartis;

    [HowinInspectorLabel("开场特效")]
    public GameObject OpenPatis;
    [HowinInspectorLabel("预览神光棒循环时间")]
    public float DeviceLoopTime = 8;

    /// <summary>
    /// CreateSkill spawns these in array order, waiting each entry's time before its spawn, so the
    /// times act as gaps between spawns.
    /// </summary>
    public RoleParticleConfig[] roleParticleConfigs;
    [HowinInspectorLabel("打出去的神光棒特效预制体")]
    public GameObject DeviceSkillPref;
    [HowinInspectorLabel("神光棒技能人物位置修正")]
    public Vector3 fixSkillRolePos = Vector3.zero;
    [HowinInspectorLabel("打出去的神光棒预制体数量")]
    public int DeviceSkillCount;
    [HowinInspectorLabel("神光棒技能时长")]
    public float DeviceSkillDuration;
    [HowinInspectorLabel("神光棒技能间隔")]
    public float DeviceSkillInterval;
    [HowinInspectorLabel("神光棒技能生成延时")]
    public float DeviceSkillCreateDelay;
    [HowinInspectorLabel("神光棒特效生成位置修正")]
    public Vector3 fixSkillPos = Vector3.zero;
    [HowinInspectorLabel("神光棒特效生成角度修正")]
    public Vector3 fixSkillEuler = Vector3.zero;
    [HowinInspectorLabel("要攻击的障碍物血量(神光棒技能)")]
    public int HitBlood_device = 1;

    /// <summary>
    /// Used by LockObstacle and ScanEnemy for mark timing, prefabs, laser start point, fallback
    /// targets and per-target position offsets.
    /// </summary>
    public BiaoJiConfig biaojicfg;

    [HowinInspectorLabel("预览武器循环时间")]
    public float WeaponLoopTime = 8;

    [HowinInspectorLabel("打出去的武器特效预制体")]
    public GameObject WeaponSkillPref;
    [HowinInspectorLabel("武器特效生成位置修正")]
    public Vector3 fixWeaponSkillPos = Vector3.zero;
    [HowinInspectorLabel("打出去的武器预制体数量")]
    public int WeaponSkillCount;
    [HowinInspectorLabel("武器技能时长")]
    public float WeaponSkillDuration;
    [HowinInspectorLabel("武器技能间隔")]
    public float WeaponSkillInterval;
    [HowinInspectorLabel("武器技能特效生成延时")]
    public float WeaponSkillCreateDelay;
    [HowinInspectorLabel("武器特效生成角度修正")]
    public Vector3 fixWeaponSkillEuler = Vector3.zero;
    [HowinInspectorLabel("要攻击的障碍物血量(武器技能)")]
    public int HitBlood_weapon = 1;

    public float LoopSelectInterval = 10;

    /// <summary>
    /// Assumes a SkinnedMeshRenderer exists in children, because its GetComponent result is read
    /// without a check.
    /// </summary>
    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        shaderAni = GetComponentInChildren<SkinnedMeshRenderer>().GetComponent<Animator>();
        if (animator == null)
        {
            HowinLog.Error("子物体没有animator");
        }
    }
    /// <summary>
    /// 播放选人动画
    /// </summary>
    /// <param name="fromLeft">是否从左进入</param>
    /// <param name="isSelectIn">是否选中</param> 
    public void PlaySelect(int aniId = 0, bool fromLeft = true, bool isSelectIn = true, bool _showRoleEffect = true)
    {
        if (animator == null)
        {
            HowinLog.Log("animator is null");
        }
        if (shaderAni == null)
        {
            HowinLog.Log("shaderanis is null");
        }
        // Adds the listener only once, so repeated selects don't stack duplicate components.
        if (animator.GetComponent<PlayerModelAniListener>() == null)
            animator.gameObject.AddComponent<PlayerModelAniListener>();

        roleIndex = aniId;
        animator.SetTrigger("UI_IsPlaySelect");
        animator.SetInteger("UI_SelectId", aniId);
        animator.SetBool("UI_SelectLeft", fromLeft);
        animator.SetBool("UI_SelectIn", isSelectIn);
        if (shaderAni != null) shaderAni.SetTrigger("PlaySelect");
        if (_showRoleEffect)
        {
            // Each call schedules its own ShowRoleParticle; earlier pending Invokes are not
            // cancelled here.
            Invoke("ShowRoleParticle", RolePartiDelyTime);
        }
        else
        {
            HideRoleParticle();
        }
    }

    /// <summary>
    /// Skips the shader intro: hides role and opening particles, puts the shader animator in idle,
    /// and fires "ShaderAniOver" on the body at once instead of waiting for the ShaderAniOver
    /// callback.
    /// </summary>
    public void PlaySelectNow(int aniId = 0)
    {
        HideRoleParticle();
        HideOpenParticle();
        roleIndex = aniId;
        animator.SetTrigger("UI_IsPlaySelect");
        animator.SetInteger("UI_SelectId", aniId);
        animator.SetBool("UI_SelectLeft", true);
        animator.SetBool("UI_SelectIn", true);
        if (shaderAni != null) shaderAni.SetTrigger("PlayIdle");
        animator.SetTrigger("ShaderAniOver");
    }

    /// <summary>
    /// When true, ShaderAniOver returns right after re-enabling the body animator, leaving the wing
    /// animator as PlayWingSelect set it.
    /// </summary>
    private bool playWingsNow = false;
    /// <summary>
    /// 播放装备翅膀动画
    /// </summary>
    public void PlayWingSelect(int aniId = 0, bool isPlayNow = true)
    {
        playWingsNow = isPlayNow;
        if (isPlayNow)
        {
            if (shaderAni != null) shaderAni.SetTrigger("PlayIdle");
            animator.SetTrigger("ShaderAniOver");
        }
        EquipWing(true);
        if (WingAniCtr != null) WingAniCtr.enabled = isPlayNow;
        animator.SetInteger("UI_SelectId", aniId);
        animator.SetTrigger("UI_IsPlaySelect");
        animator.SetBool("UI_SelectIn", true);
    }

    /// <summary>
    /// Completion callback stored by both skill entry points, each overwriting the last; in this
    /// class only createWeaponSkill invokes it.
    /// </summary>
    CallBack_Void OnSkillAniEnd;
    /// <summary>
    /// 播放使用神光棒技能动画
    /// </summary>
    public void PlayDeviceSkill(int deviceId, CallBack_Void callback = null)
    {
        OnSkillAniEnd = callback;
        if (shaderAni != null)
        {
            shaderAni.SetTrigger("PlayIdle");
        }
        // Turns a global device id into a 1-based index. If DeviceStartId were 3000, id 3002
        // becomes 3; ids below the start id pass through unchanged.
        if(deviceId >= DeviceManager.instance.DeviceStartId)
        deviceId = deviceId - DeviceManager.instance.DeviceStartId + 1;
        animator.SetInteger("RoleId", deviceId);
        animator.SetTrigger("SkillTrigger");
        PlayPlayerNewSkillAni();
    }

    /// <summary>
    /// The role offset is added once per component lifetime and never undone here, so repeated
    /// skills don't push the model further.
    /// </summary>
    private bool rolePosFixed = false;

    void PlayPlayerNewSkillAni()
    {
        if (!rolePosFixed)
        {
            rolePosFixed = true;
            animator.gameObject.transform.localPosition = animator.gameObject.transform.localPosition + fixSkillRolePos;
        }
        // With a projectile prefab the skill is staged by CreateSkill; otherwise LockObstacle and
        // ScanEnemy run side by side, both timed from DeviceSkillCreateDelay.
        if (DeviceSkillPref != null)//有技能动作
        {
            StartCoroutine("CreateSkill");
        }
        else
        {
            StartCoroutine("LockObstacle");
            StartCoroutine("ScanEnemy");
        }
    }
    /// <summary>
    /// Example: particle times 0.2 and 0.5 with a create delay of 1 spawn particles at 0.2 s and
    /// 0.7 s and the first projectile at 1.7 s.
    /// </summary>
    IEnumerator CreateSkill()
    {
        foreach (var item in roleParticleConfigs)
        {
            yield return new WaitForSeconds(item.time);
            CreateParticle(item);
        }
        yield return new WaitForSeconds(DeviceSkillCreateDelay);
        if (DeviceSkillPref != null)
            for (int i = 0; i < DeviceSkillCount; i++)
            {
                GameObject itemGo = getDeviceSkillCtr();
                itemGo.transform.position = transform.position + fixSkillPos;
                var itemAngle = transform.eulerAngles + fixSkillEuler;
                itemGo.transform.rotation = Quaternion.Euler(itemAngle);
                ShowSkillMoveCtr itemMove = itemGo.GetComponent<ShowSkillMoveCtr>();
                if (itemMove != null)
                {
                    itemMove.Init(i, DeviceSkillDuration);
                }
                // timer is a field shared with createWeaponSkill. Counting scaled deltaTime makes
                // the interval follow Time.timeScale, and an interval of 0 or less skips the loop,
                // so all projectiles spawn in one frame.
                timer = 0;
                while (timer < DeviceSkillInterval)
                {
                    timer += Time.deltaTime;
                    yield return null;
                }
            }
    }

    /// <summary>
    /// Places one lock mark per scene obstacle and staggers them so all marks vanish together at
    /// the create delay. Example: create delay 2, mark delay 0.5, 3 obstacles gives an interval of
    /// 0.5 s. Mark i is created 0.5·i s after the first and lives biaojiDuration − 0.5·i s.
    /// </summary>
    IEnumerator LockObstacle()
    {
        yield return new WaitForSeconds(biaojicfg.biaojiDelay);
        Transform[] ts = null;
        if (DemoSceneManager.instance != null)
        {
            ts = DemoSceneManager.instance.PrevBox.ObstaclePos;
        }
        if (ts != null && ts.Length > 0)
        {
            float realtime = DeviceSkillCreateDelay - biaojicfg.biaojiDelay;
            float intervaltime = realtime / ts.Length;
            if (biaojicfg.PosFix.Length == 0) HowinLog.Error("锁定标记位置修正没有配置");
            for (int i = 0; i < ts.Length; i++)
            {
                GameObject mark = Instantiate(biaojicfg.biaojiPrefab);
                // Obstacle i uses offset entry min(i, last index), so with two offsets every
                // obstacle from index 2 on reuses the second one.
                mark.transform.position = ts[i].position + biaojicfg.PosFix[Mathf.Min(i, biaojicfg.PosFix.Length - 1)];
                // Moves the mark and all of its children to the "UI" layer.
                mark.SetRecursivelyLayer(LayerMask.NameToLayer("UI"));
                mark.transform.localScale = Vector3.one * biaojicfg.biaojiScale;
                Destroy(mark, biaojicfg.biaojiDuration - i * intervaltime);
                yield return new WaitForSeconds(intervaltime);
            }
        }
    }
    /// <summary>
    /// Targets are scene obstacles when DemoSceneManager exists and has any, else the configured
    /// HitTargetTrans. Only scene obstacles set isMove, which links each laser to the obstacle's
    /// first child.
    /// </summary>
    IEnumerator ScanEnemy()
    {
        yield return new WaitForSeconds(DeviceSkillCreateDelay);
        bool isMove = false;
        Transform[] ts = null;
        if (DemoSceneManager.instance != null)
        {
            ts = DemoSceneManager.instance.PrevBox.ObstaclePos;
            isMove = true;
        }
        if (ts == null || ts.Length == 0)
        {
            ts = biaojicfg.HitTargetTrans;
            isMove = false;
        }
        // All lasers are created in the same frame, each aimed at and sized to its target point
        // plus the clamped offset.
        for (int i = 0; i < ts.Length; i++)
        {
            GameObject laser = Instantiate(biaojicfg.laserPrefab);
            laser.transform.position = biaojicfg.HitStartPos.position;
            laser.transform.LookAt(ts[i].position + biaojicfg.PosFix[Mathf.Min(i, biaojicfg.PosFix.Length - 1)]);
            laser.GetComponent<UILaserCtr>().init(Vector3.Distance(ts[i].position + biaojicfg.PosFix[Mathf.Min(i, biaojicfg.PosFix.Length - 1)], laser.transform.position), ts[i].position + biaojicfg.PosFix[Mathf.Min(i, biaojicfg.PosFix.Length - 1)]);
            // Requires each scene obstacle transform to have at least one child.
            if (isMove) laser.GetComponent<UILaserCtr>().targetObstacle = ts[i].GetChild(0).gameObject;
        }
        yield return null;
    }

    /// <summary>
    /// Spawns at the parent's position with the prefab's rotation turned by this object's local
    /// rotation. Following effects are reparented and scaled, and their local rotation is reset to
    /// the prefab's, replacing that turn.
    /// </summary>
    private void CreateParticle(RoleParticleConfig particleConfig)
    {
        var p = UnityEngine.Object.Instantiate(particleConfig.effect_p, particleConfig.parent_t.position, particleConfig.effect_p.transform.rotation);
        p.transform.rotation *= Quaternion.Euler(transform.localEulerAngles);
        if (particleConfig.isFollow)
        {
            p.transform.parent = particleConfig.parent_t;
            p.transform.localScale = particleConfig.scale * Vector3.one;
            p.transform.localRotation = particleConfig.effect_p.transform.localRotation;
        }
    }

    /// <summary>
    /// Reusable projectile instances. Entries whose ShowSkillMoveCtr reports isAvailable are
    /// reused, new ones are added when none is free, and ResetDeviceSkillCtr empties the list.
    /// </summary>
    private List<GameObject> deviceSkillList = new List<GameObject>();

    /// <summary>
    /// Returns the first free pooled instance in list order. Every pooled object is expected to
    /// carry ShowSkillMoveCtr, since its result is read without a check.
    /// </summary>
    private GameObject getDeviceSkillCtr()
    {
        GameObject skillGo = null;
        if (deviceSkillList != null && deviceSkillList.Count > 0)
        {
            foreach (GameObject item in deviceSkillList)
            {
                if (item.GetComponent<ShowSkillMoveCtr>().isAvailable)
                {
                    skillGo = item;
                    break;
                }
            }
        }
        if (skillGo == null)
        {
            skillGo = Instantiate(DeviceSkillPref);
            deviceSkillList.Add(skillGo);
        }
        return skillGo;
    }

    /// <summary>
    /// Destroys all pooled projectiles and clears the list, so the next skill instantiates fresh
    /// ones from the prefab.
    /// </summary>
    public void ResetDeviceSkillCtr()
    {
        if (deviceSkillList != null && deviceSkillList.Count > 0)
        {
            foreach (var item in deviceSkillList)
            {
                Destroy(item.gameObject);
            }
            deviceSkillList.Clear();
        }
    }

    /// <summary>
    /// 播放武器技能动画
    /// </summary>
    public void PlayPlayerWeaponSkillAni(CallBack_Void callback = null)
    {
        OnSkillAniEnd = callback;
        StopCoroutine("createWeaponSkill");
        StartCoroutine("createWeaponSkill");
    }


    private List<GameObject> weaponSkillList = new List<GameObject>();
    /// <summary>
    /// Same launch loop as CreateSkill but without role particles, passing true to Init. It calls
    /// OnSkillAniEnd after the last interval, or right after the delay when no prefab is set.
    /// </summary>
    IEnumerator createWeaponSkill()
    {
        yield return new WaitForSeconds(WeaponSkillCreateDelay);
        if (WeaponSkillPref != null)
            for (int i = 0; i < WeaponSkillCount; i++)
            {
                GameObject itemGo = getWeaponSkillCtr();
                itemGo.transform.position = transform.position + fixWeaponSkillPos;
                var itemAngle = transform.eulerAngles + fixWeaponSkillEuler;
                itemGo.transform.rotation = Quaternion.Euler(itemAngle);
                ShowSkillMoveCtr itemMove = itemGo.GetComponent<ShowSkillMoveCtr>();
                if (itemMove != null)
                {
                    itemMove.Init(i, WeaponSkillDuration, true);
                }
                timer = 0;
                while (timer < WeaponSkillInterval)
                {
                    timer += Time.deltaTime;
                    yield return null;
                }
            }
        if (OnSkillAniEnd != null) OnSkillAniEnd();
    }

    /// <summary>
    /// Same reuse-or-instantiate pool logic as getDeviceSkillCtr, over weaponSkillList and
    /// WeaponSkillPref.
    /// </summary>
    private GameObject getWeaponSkillCtr()
    {
        GameObject skillGo = null;
        if (weaponSkillList != null && weaponSkillList.Count > 0)
        {
            foreach (GameObject item in weaponSkillList)
            {
                if (item.GetComponent<ShowSkillMoveCtr>().isAvailable)
                {
                    skillGo = item;
                    break;
                }
            }
        }
        if (skillGo == null)
        {
            skillGo = Instantiate(WeaponSkillPref);
            weaponSkillList.Add(skillGo);
        }
        return skillGo;
    }

    /// <summary>
    /// Destroys pooled weapon projectiles and clears the list; Destroy takes effect at the end of
    /// the frame.
    /// </summary>
    public void ResetWeaponSkillCtr()
    {
        if (weaponSkillList != null && weaponSkillList.Count > 0)
        {
            foreach (var item in weaponSkillList)
            {
                Destroy(item.gameObject);
            }
            weaponSkillList.Clear();
        }
    }

    //显示角色的空手粒子
    public void ShowRoleParticle()
    {
        if (rolePars != null)
        {
            foreach (var par in rolePars)
            {
                par.SetActive(true);
            }
        }
    }

    //隐藏角色的粒子
    public void HideRoleParticle()
    {
        if (rolePars != null)
        {
            foreach (var par in rolePars)
            {
                par.SetActive(false);
            }
        }
    }


    private void ShowOpenParticle()
    {
        if (OpenPatis != null) OpenPatis.SetActive(true);
    }

    public void HideOpenParticle()
    {
        if (OpenPatis != null) OpenPatis.SetActive(false);
    }
    //显示武器粒子
    public void ShowWeaponParticle()
    {
        if (weaponPars != null)
        {
            for (int i = 0; i < weaponPars.Length; i++)
            {
                weaponPars[i].SetActive(true);
            }
        }
    }

    //隐藏武器特效
    public void HideWeaponParticle()
    {
        if (weaponPars != null)
        {
            for (int j = 0; j < weaponPars.Length; j++)
            {
                weaponPars[j].SetActive(false);
            }
        }
        if (rolePars != null)
        {
            foreach (var par in rolePars)
            {
                par.SetActive(false);
            }
        }
    }

    //显示翅膀粒子
    public void ShowWingParticle()
    {
        foreach (var item in WingPartis)
        {
            item.SetActive(true);
        }

    }

    //隐藏翅膀粒子
    public void HideWingParticle()
    {
        foreach (var item in WingPartis)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// 卸载武器
    /// </summary>
    public void UnloadWeapon()
    {
        if (weaponObjs == null)
        {
            HowinLog.Error("模型没有武器");
            return;
        }

        for (int i = 0; i < weaponObjs.Length; i++)
        {
            weaponObjs[i].SetActive(false);
        }

        animator.SetInteger("UIModelType", 0);

    }

    /// <summary>
    /// UIModelType values used in this class: 0 without weapon, 1 with weapon, 2 with wings.
    /// </summary>
    public void EquipWeapon(bool showPar = true)
    {
        if (weaponObjs == null)//模型没有武器
        {
            HowinLog.Error("模型没有武器");
            return;
        }
        for (int i = 0; i < weaponObjs.Length; i++)
        {
            weaponObjs[i].SetActive(true);
        }
        if (showPar)
        {
            Invoke("ShowWeaponParticle", WeaponPartiDelayTime);
        }
        animator.SetInteger("UIModelType", 1);

    }

    /// <summary>
    /// 装备翅膀
    /// </summary>
    public void EquipWing(bool showPar = true)
    {
        if (WingAniCtr != null) WingAniCtr.gameObject.SetActive(true);
        if (showPar) ShowWingParticle();
        animator.SetInteger("UIModelType", 2);
    }

    /// <summary>
    /// 播放待机动作
    /// </summary>
    public void PlayIdle(int roleId = 0)
    {
        if (shaderAni != null)
        {
            shaderAni.SetTrigger("PlayIdle");
        }
        if (animator != null)
        {
            // Role ids become a zero-based offset here, unlike the 1-based device index. If
            // RoleStartId were 100, id 102 sets UpRoleID to 2.
            if (roleId >= RoleManager.RoleStartId)
                roleId = roleId - RoleManager.RoleStartId;
            animator.SetInteger("UpRoleID", roleId);
            animator.SetTrigger("UI_IsPlayUpgradeIdle");
        }
        else
        {
            HowinLog.Log("animator is null");
        }

    }

    /// <summary>
    /// 播放升级动作
    /// </summary>
    public void PlayUpgrade(int roleId = 0)
    {
        if (animator != null)
        {
            // Same zero-based conversion as PlayIdle.
            if (roleId >= RoleManager.RoleStartId)
                roleId = roleId - RoleManager.RoleStartId;
            animator.SetInteger("UpRoleID", roleId);
            animator.SetTrigger("UI_IsPlayUpgrade");
        }
        else
        {
            HowinLog.Log("animator is null");
        }

    }

    /// <summary>
    /// 播放受伤动作
    /// </summary>
    public void PlayHurt(int roleId = 0)
    {
        if (animator != null)
        {
            // The trigger name is used exactly as written, so it must match the controller's
            // parameter. ShowFailPars has an empty body.
            animator.SetTrigger("UI_IsPlatHurt");
            //播放特效
            ShowFailPars();
        }
        else
        {
            HowinLog.Log("animator is null");
        }

    }
    /// <summary>
    /// 播放上车动作
    /// </summary>
    public void PlayOnDriver()
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsOnDriver");
        }
        else
        {
            HowinLog.Log("animator is null");
        }

    }

    public void PlayCGStartSelectRole()
    {
        if (animator != null)
        {
            animator.SetTrigger("CGStartSelectRole");
        }
        else
        {
            HowinLog.Log("animator is null");
        }
    }


    /// <summary>
    /// 开启角色特效
    /// </summary>
    public void ShowEffect()
    {
        showEffect = true;
    }
    /// <summary>
    /// Loads the effect prefab for the current roleIndex, replaces any previous instance, and
    /// centres it on this object. Children carrying ParticleToBone are then moved onto the named
    /// bone.
    /// </summary>
    public void ShowRoleEffect()
    {
        if (!showEffect) return;
        GameObject oriGo = Resources.Load("Players/UISelectRoleEffect/RoleEffect" + (roleIndex + 1)) as GameObject;
        if (effect != null)
        {
            Destroy(effect);
        }
        effect = Instantiate(oriGo);
        effect.transform.parent = transform;
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = Vector3.zero;
        for (int i = 0; i < effect.transform.childCount; i++)
        {
            Transform parTr = effect.transform.GetChild(i);
            ParticleToBone ptb = parTr.GetComponent<ParticleToBone>();
            if (ptb == null) continue;
            // Bone path is the first child's name, then "/", then BoneName. Children whose bone
            // isn't found stay on the effect.
            Transform boneTr = transform.FindChild(transform.GetChild(0).name + "/" + ptb.BoneName);
            if (boneTr == null) continue;
            // Reparenting removes the child from the effect, shifting the later children down one
            // index, so i is stepped back to visit the next one.
            i--;
            parTr.transform.parent = boneTr;
            parTr.transform.localPosition = Vector3.zero;
        }
    }


    /// <summary>
    /// Current role effect instance, destroyed when ShowRoleEffect replaces it.
    /// </summary>
    private GameObject effect;
    private float timer;


    /// <summary>
    /// 角色UI的玩家对战失败特效
    /// </summary>
    private void ShowFailPars()
    {
    }

    /// <summary>
    /// 游戏开始时候，角色周边的烘培特效
    /// </summary>
    public void ShowBakeEffect()
    {
    }

    public void ShowExistPar()
    {
    }

    /// <summary>
    /// Activates the GameObject of the first SkinnedMeshRenderer in children, after logging.
    /// </summary>
    public void HideExistPar()
    {
        HowinLog.Log("hideexitpar2");
        gameObject.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.SetActive(true);
    }

    /// <summary>
    /// shader 动画播放完成的回调
    /// </summary>
    public void ShaderAniOver()
    {
        if (!animator.enabled) animator.enabled = true;
        if (playWingsNow == true) return;
        if (WingAniCtr != null && WingAniCtr.gameObject.activeSelf)
        {
            WingAniCtr.enabled = true;
        }
        if (animator != null)
        {
            animator.SetTrigger("ShaderAniOver");
        }
        else
        {
            HowinLog.Log("animator is null");
        }
    }

    /// <summary>
    /// Disabling the Animator freezes the current pose; ShowAni or ShaderAniOver turns it back on.
    /// </summary>
    public void HideAni()
    {
        animator.enabled = false;
    }
    public void ShowAni()
    {
        animator.enabled = true;
    }
}
