/*
 * Static Show and Hide open and close one panel through UIManager, and OnClose lets a UI button
 * call Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeDiamondGiftPanel : MonoBehaviour
{
    /// <summary>
    /// Show and Hide both use this string, so they always address the same panel.
    /// </summary>
    private const string Name = "FreeDiamondGiftPanel";

    public static void Show(int depth =0)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    private void initPage()
    {}

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    public void OnClose()
    {
        Hide();
    }

   
}
