using UnityEngine;

/// <summary>
/// 专属礼包界面（奥特武装）
/// </summary>
public class zhuanshulibao : MonoBehaviour
{
    private const string Name = "zhuanshulibao";

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }
}
