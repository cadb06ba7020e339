using UnityEngine;

public class PlayerModelAniListener : MonoBehaviour
{

    /// <summary>
    /// 播放进门后的效果
    /// </summary>
    public void ShowRoleEffect()
    {
        transform.parent.SendMessage("ShowRoleEffect");
    }
    /// <summary>
    /// 播放烤肉机播放动作
    /// </summary>
    public void ShowBakeEffect()
    {
        transform.parent.SendMessage("ShowRoleEffect");
    }
}
