/*
 * Static handle to the menu scene root: SetVisible toggles the whole root object and Reset rewinds
 * the DemoSceneManager scene.
 */
using UnityEngine;

/// <summary>
/// 菜单 3D 场景（UIDemo1）的根：进关卡时隐藏、回菜单时显示；Reset 让场景回到菜单初始状态
/// </summary>
public class UIDemo1SceneMgr : MonoBehaviour
{
    public static UIDemo1SceneMgr instance;

    void Awake()
    {
        instance = this;
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    /// <summary>
    /// 回菜单前：收起预览台，清空模型位置，相机回选角色机位
    /// </summary>
    public void Reset()
    {
        DemoSceneManager scene = DemoSceneManager.instance;
        // With no DemoSceneManager instance, Reset does nothing.
        if (scene != null)
        {
            scene.PrevBox.Reset();
            scene.ClearPos();
            scene.ToggleCameraAni(false);
        }
    }
}
