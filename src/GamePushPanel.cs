/*
 * Returns from a run to the menu: OnMenu hides this panel and the run panels, then loads the menu
 * scene, and OnMenuLoaded shows the random role panel once loading finishes.
 */
using Howin;
using DG.Tweening;
using LormeVel.Effect;
using UnityEngine;
using UnityEngine.UI;
public class GamePushPanel : MonoBehaviour
{
    public Transform modelPos;

    public const string Name = "GamePushPanel";
    public void OnMenu()
    {
        UIManager.instance.HidePanel(Name);
        UIManager.instance.HidePanel("GameRunPanel");
        UIManager.instance.HidePanel("BackMainPanel");
        LTUIInterface.instance.GotoMenuScene(this.OnMenuLoaded);       
    }
    void OnMenuLoaded()
    {
        LTUIInterface.instance.ShowRandomRolePanel(false);
    }

}
