/*
 * Opens a panel registered under a fixed name through UIManager, stacked 500 above the current top
 * panel; confirming simply closes it.
 */
using UnityEngine;

public class CUUserPanel : MonoBehaviour
{
    const string Name = "CUUserPanel";
    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
    }
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    public void OnClickConfirm()
    {
        OnClose();
    }
}
