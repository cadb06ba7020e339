/*
 * ShowPartis turns every effect object in partis on or off together; an empty array does nothing.
 */
using UnityEngine;

/// <summary>
/// 界面上的神光棒模型：特效开关
/// </summary>
public class UIDeviceModelCtrl : MonoBehaviour
{
    [HowinInspectorLabel("特效")]
    public GameObject[] partis = new GameObject[0];

    public void ShowPartis(bool show)
    {
        foreach (GameObject p in partis)
        {
            p.SetActive(show);
        }
    }
}
