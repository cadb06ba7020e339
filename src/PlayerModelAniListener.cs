/*
 * Animation-event receiver on a model. Most methods forward an event name by SendMessage to the
 * parent or grandparent, and ShakeCamera shakes the demo scene camera only when that scene manager
 * exists.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerModelAniListener : MonoBehaviour
{
    public void ShowRoleEffect()
    {
        // Plain SendMessage requires a receiver, so the parent must have a matching method or
        // Unity logs an error. ShaderAniOver, HideAni and ShowAni pass DontRequireReceiver
        // instead.
        transform.parent.SendMessage("ShowRoleEffect");
    }

    public void ShowBakeEffect()
    {
        transform.parent.SendMessage("ShowRoleEffect");
    }

    public void ShowExistPar()
    {
        HowinLog.Log("showexitpar1");
        transform.parent.SendMessage("ShowExistPar");
    }

    public void HideExistPar()
    {
        HowinLog.Log("hideexitpar1");
        transform.parent.SendMessage("HideExistPar");
    }

    public void ShakeCamera()
    {
        HowinLog.Log("ShakeCamera");
        if (DemoSceneManager.instance != null)
        {
            // Shakes for 1 second with strength 5 and vibrato 10.
            DemoSceneManager.instance.scCamera.transform.DOShakePosition(1, 5, 10);
        }
    }

    public void ShaderAniOver()
    {
        transform.parent.parent.SendMessage("ShaderAniOver", SendMessageOptions.DontRequireReceiver);
    }

    public void HideAni()
    {
        HowinLog.Log("HideAni");
        transform.parent.SendMessage("HideAni", SendMessageOptions.DontRequireReceiver);
    }

    public void ShowAni()
    {
        HowinLog.Log("ShowAni");
        transform.parent.parent.SendMessage("ShowAni", SendMessageOptions.DontRequireReceiver);
    }
}
