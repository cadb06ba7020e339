using UnityEngine;

/// <summary>
/// 开蛋模块调用游戏的接口（游戏里由 OpenEggInfImpl 实现）
/// </summary>
public interface OpenEggInf
{
    void PlayOneShot();
    /// <summary>
    /// In OpenGift the container is emptied before this is called.
    /// </summary>
    GameObject GetShowModel(OpenEggFrom from, int itemId, Transform container);
    void ShowShop();
}
