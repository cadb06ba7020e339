/*
 * Toggles parts of the character model: it hides the weapon and starts the flight animation for
 * when a pet carries the character.
 */
using UnityEngine;

/// <summary>
/// 船上的角色模型：武器、被宠物带着飞
/// </summary>
public class PlayerModelCtrl : MonoBehaviour
{
    public GameObject weapon;

    public void UnloadWeapon()
    {
        if (weapon != null)
        {
            weapon.SetActive(false);
        }
    }

    /// <summary>
    /// 被宠物带着飞
    /// </summary>
    public void startFlyByPet()
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            // Nothing in this class sets IsFly back to false.
            animator.SetBool("IsFly", true);
        }
    }
}
