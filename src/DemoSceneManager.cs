/*
 * Drives the menu's 3D scene as a singleton set in Awake, which other UI calls to move the scene
 * camera between the role, fight and per-node weapon anchors, place role models on the role stand,
 * and spin that stand. Every camera move goes through MoveCamera, which first kills any running
 * tween, snaps the rotation, and then either tweens or jumps the position. Three rotation modes
 * share the playerPos transform: one-step taps, a hold mode turned each frame by Update, and
 * drag-release inertia that decays until it is negligible. ClearPos empties both stands and stops
 * both continuous modes.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 菜单 3D 场景：场景相机和它的机位（选角色、战力界面、武器界面各节点），角色 / 武器模型台，预览台 PrevBox，角色模型旋转
/// </summary>
public class DemoSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is usable only after this component has awoken.
    /// </summary>
    public static DemoSceneManager instance;

    [HowinInspectorLabel("场景相机")]
    public Camera scCamera;
    [HowinInspectorLabel("角色模型位置")]
    public GameObject playerPos;
    [HowinInspectorLabel("武器模型位置")]
    public GameObject weaponPos;
    [HowinInspectorLabel("预览台")]
    public PreviewBox PrevBox;
    [HowinInspectorLabel("选角色机位")]
    public Transform roleCamPos;
    [HowinInspectorLabel("战力界面机位")]
    public Transform fightCamPos;
    [HowinInspectorLabel("武器界面机位（按节点）")]
    public Transform[] weaponCamPos;
    /// <summary>
    /// Seconds taken by the tweened camera move in MoveCamera.
    /// </summary>
    public float camMoveTime = 0.5f;
    [HowinInspectorLabel("按住旋转的速度（度/秒）")]
    public float rotateSpeed = 180f;
    [HowinInspectorLabel("点一下旋转的角度")]
    public float rotateStep = 30f;
    [HowinInspectorLabel("松手后惯性每帧衰减")]
    public float rotateDamping = 0.9f;

    /// <summary>
    /// 拖动松手后的惯性旋转中
    /// </summary>
    public bool isRotate;
    /// <summary>
    /// 按住旋转按钮中
    /// </summary>
    public bool isRotateAlways;

    /// <summary>
    /// Hold direction, set by rotateAlways and read each frame in Update.
    /// </summary>
    private bool rotateRight;
    /// <summary>
    /// Inertia step in degrees, applied once per frame without Time.deltaTime scaling.
    /// </summary>
    private float autoDegrees;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (isRotateAlways)
        {
            // Hold mode wins over inertia, and right turns by negative degrees. For example, at
            // 180 deg/s a 0.02 s frame turns the stand -3.6 degrees.
            RotatePlayer((rotateRight ? -rotateSpeed : rotateSpeed) * Time.deltaTime);
        }
        else if (isRotate)
        {
            RotatePlayer(autoDegrees);
            // Example: a start of 10 degrees with damping 0.9 rotates 10, 9, 8.1 and so on, and
            // stops after 44 frames, when the step first drops under 0.1.
            autoDegrees *= rotateDamping;
            if (Mathf.Abs(autoDegrees) < 0.1f)
            {
                isRotate = false;
            }
        }
    }

    #region 相机
    public void ShowScCamera()
    {
        scCamera.gameObject.SetActive(true);
    }

    public void HideScCamera()
    {
        scCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// 看向选角色的位置
    /// </summary>
    public void LookRole()
    {
        ShowScCamera();
        MoveCamera(roleCamPos, true);
    }

    /// <summary>
    /// 从武器界面返回：相机左移回角色
    /// </summary>
    public void CameraMoveLeft()
    {
        MoveCamera(roleCamPos, true);
    }

    /// <summary>
    /// 相机推到战力界面机位 / 回到选角色机位
    /// </summary>
    public void ToggleCameraAni(bool toFight, bool useAni = false)
    {
        MoveCamera(toFight ? fightCamPos : roleCamPos, useAni);
    }

    /// <summary>
    /// 武器界面：选中 weaponId（模型由 PrevBox.CreateWeapon 创建），相机移到第 nodeIndex 个机位
    /// </summary>
    public void SetChoiceWeapon(int weaponId, int nodeIndex)
    {
        // Out-of-range indices leave the camera where it is; weaponId is not used here.
        if (nodeIndex >= 0 && nodeIndex < weaponCamPos.Length)
        {
            MoveCamera(weaponCamPos[nodeIndex], true);
        }
    }

    private void MoveCamera(Transform node, bool useAni)
    {
        Transform cam = scCamera.transform;
        // Kills the running tween so that an older move cannot keep pulling the camera toward its
        // previous target.
        cam.DOKill();
        // Rotation always snaps; only the position is animated.
        cam.rotation = node.rotation;
        if (useAni)
        {
            cam.DOMove(node.position, camMoveTime);
        }
        else
        {
            cam.position = node.position;
        }
    }
    #endregion

    #region 模型
    /// <summary>
    /// 角色模型放到角色位置，playSelect 时播选中动画，否则待机
    /// </summary>
    public void SetChoiceRole(int roleId, bool playSelect)
    {
        Transform pos = playerPos.transform;
        // Clears the old model and resets the stand's turn, so each role starts facing forward.
        pos.DeleteAllChild();
        pos.localRotation = Quaternion.identity;
        GameObject role = pos.AddChild(RoleManager.instance.GetRoleModelWithWeapon(roleId));
        UIAnimatorControl ani = role.GetComponent<UIAnimatorControl>();
        if (ani != null)
        {
            if (playSelect)
            {
                // The animator takes the role's zero-based index, so the role whose id equals
                // RoleStartId is 0.
                ani.PlaySelect(roleId - RoleManager.RoleStartId);
            }
            else
            {
                ani.PlayIdle(roleId - RoleManager.RoleStartId);
            }
        }
    }

    /// <summary>
    /// 角色满级：角色位置上的模型播升级动画
    /// </summary>
    public void ShowRoleUpgrade(int roleId)
    {
        // Acts on whatever model SetChoiceRole last placed, and does nothing when the stand is
        // empty.
        UIAnimatorControl ani = playerPos.GetComponentInChildren<UIAnimatorControl>();
        if (ani != null)
        {
            ani.PlayUpgrade(roleId - RoleManager.RoleStartId);
        }
    }

    /// <summary>
    /// 清空角色和武器位置
    /// </summary>
    public void ClearPos()
    {
        playerPos.transform.DeleteAllChild();
        weaponPos.transform.DeleteAllChild();
        // Stopping both modes keeps Update from turning an empty stand.
        isRotate = false;
        isRotateAlways = false;
    }
    #endregion

    #region 旋转
    public bool canRotateModel()
    {
        return playerPos.transform.childCount > 0;
    }

    /// <summary>
    /// 点一下旋转一步
    /// </summary>
    public void rotateModel(bool isRight)
    {
        // Same sign rule as Update: left is positive, right is negative.
        RotatePlayer(isRight ? -rotateStep : rotateStep);
    }

    /// <summary>
    /// 按住一直旋转，松开时 isRotateAlways = false
    /// </summary>
    public void rotateAlways(bool isRight)
    {
        // Clears inertia so hold mode starts cleanly; the caller must clear isRotateAlways on
        // release.
        isRotate = false;
        rotateRight = isRight;
        isRotateAlways = true;
    }

    /// <summary>
    /// 拖动松手后按惯性继续旋转（向左拖为正方向）
    /// </summary>
    public void rotateModelAuto(bool dragLeft, float degrees)
    {
        // Left drags give positive degrees; the value is the first frame's step, before any
        // damping.
        autoDegrees = dragLeft ? degrees : -degrees;
        isRotate = true;
    }

    private void RotatePlayer(float degrees)
    {
        Transform pos = playerPos.transform;
        Vector3 euler = pos.localEulerAngles;
        // Only the y angle changes; x and z are written back as they were.
        pos.localEulerAngles = new Vector3(euler.x, euler.y + degrees, euler.z);
    }
    #endregion
}
