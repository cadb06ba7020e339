/*
 * In each LateUpdate, the camera eases toward a point placed by the player's rotation and looks at
 * the player. While a high jump is on, highJumpOffset is added to offset. After OnMissionComplete,
 * following stops for good, because nothing clears that flag.
 */
using UnityEngine;

/// <summary>
/// 跟随玩家的镜头：高跳时拉远，关卡结束时停住看向玩家
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    /// <summary>
    /// 相对玩家的位置（玩家的局部坐标）
    /// </summary>
    public Vector3 offset = new Vector3(0f, 6f, -12f);
    /// <summary>
    /// 高跳时多拉远的距离
    /// </summary>
    public Vector3 highJumpOffset = new Vector3(0f, 4f, -6f);
    public float followSpeed = 5f;

    private bool isHighJump;
    private bool isMissionComplete;

    void Awake()
    {
        Instance = this;
    }

    void LateUpdate()
    {
        if (isMissionComplete || PlayerControl.Instance == null)
        {
            return;
        }
        Transform target = PlayerControl.Instance.trans;
        Vector3 local = isHighJump ? offset + highJumpOffset : offset;
        // The offset is rotated into the player's frame. For a player at the origin with no
        // rotation, the target is (0, 6, -12), or (0, 10, -18) during a high jump.
        Vector3 wanted = target.position + target.rotation * local;
        // Clamping caps the step at the full distance on long frames. For example, followSpeed 5
        // with a 0.25 s frame would otherwise give 1.25.
        transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(followSpeed * Time.deltaTime));
        transform.LookAt(target);
    }

    public void StartHighJumpEffect()
    {
        isHighJump = true;
    }

    public void StopHighJumpEffect()
    {
        isHighJump = false;
    }

    /// <summary>
    /// 关卡结束：镜头停止跟随，看向玩家
    /// </summary>
    public void OnMissionComplete()
    {
        isMissionComplete = true;
        isHighJump = false;
        if (PlayerControl.Instance != null)
        {
            transform.LookAt(PlayerControl.Instance.trans);
        }
    }
}
