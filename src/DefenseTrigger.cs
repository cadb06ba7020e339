/*
 * Switches the player into a tower-defense battle. InitDefense turns off input and skills, then
 * gives the attack controller this trigger's tower, tower health, driver id and the sibling
 * monster generator. It then starts the battle and, in level mode, changes the UI target.
 */
using UnityEngine;

public class DefenseTrigger : MonoBehaviour
{
    public DefenseTowerCtrl defenseTower;
    public float towerHealth;
    public int driverID;
    bool isTriggered;


    void OnEnable()
    {
        isTriggered = false;
    }

    public void InitDefense()
    {
        PlayerControl.Instance.EnableInput = false;
        if (PlayerControl.Instance.character != null)
            PlayerControl.Instance.character.trackId = 0;
        PlayerControl.Instance.attackCtrl.driverId = driverID;
        SkillManager.Instance.canUseSkill = false;
        if (LTUIInterface.instance != null)
            LTUIInterface.instance.HideSkillBtn();
        PlayerControl.Instance.attackCtrl.defenseTowerCtrl = defenseTower;
        if (defenseTower != null)
            defenseTower.Health = towerHealth;
        // Needs a MonsterGeneratorManager on this same GameObject; GetComponent returns null
        // otherwise.
        PlayerControl.Instance.attackCtrl.monsterGenManager = GetComponent<MonsterGeneratorManager>();
        PlayerControl.Instance.attackCtrl.StartSingleManBattle();

        if (GameControl.Instance.isLevelMode && LTUIInterface.instance != null)
            LTUIInterface.instance.ChangeTarget();
    }
}
