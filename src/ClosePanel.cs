/*
 * Hides the panel named after this object; "(Clone)" is stripped so an instantiated copy matches
 * the name.
 */
using UnityEngine;

/// <summary>
/// 没有自己的类的面板（帮助、关于、兑换码、活动）上关闭按钮的点击：隐藏面板
/// </summary>
public class ClosePanel : MonoBehaviour
{
    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(name.Replace("(Clone)", ""));
    }
}
