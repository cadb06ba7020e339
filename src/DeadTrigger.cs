/*
 * Kills the player on entering this trigger and records where to respawn: this trigger's resurrect
 * point if one is set, else the current ground's start point. It then marks the death, shows the
 * hurt UI and dispatches a die event.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour
{
    public Transform rescurrectPoint;

    public void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // While this flag stays set, further contacts do nothing, so one fall counts once.
            if (!PlayerControl.Instance.character.isDieByTrigger)
            {
                PlayerControl.Instance.character.isDieByTrigger = true;
                if (rescurrectPoint != null)
                {
                    PlayerControl.Instance.SetResurrectDistance(this);

                }
                else
                {
                    PlayerControl.Instance.SetResurrectDistance(GroundManager.Instance.curGround.StartPoint);

                }
                PlayerControl.Instance.character.healthy.isDie = true;
                if (LTUIInterface.instance != null) LTUIInterface.instance.OnPlayerHurt(0);
                GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new CharacterDieEvent());
            }
        }
    }

    public Vector3 GetResurrectPosition()
    {
        // Only reached when rescurrectPoint is set, since OnTriggerEnter passes this trigger only
        // in that case.
        return rescurrectPoint.position;
    }
}
