/*
 * Drives a pet model's Animator and keeps exactly one evolution-stage mesh visible. PlayEvo reads
 * the pet's current stage from PetManager, fires the Evo trigger and shows the matching EvoParts
 * entry; PlayUISelect fires the selection trigger and can also play a sound.
 */
using UnityEngine;

/// <summary>
/// 宠物模型上的动画控制：界面选中动画、进化动画、各进化阶段的外观部件
/// </summary>
public class PetAnimsCtrl : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// 各进化阶段的外观，按 PetEvoQuality
    /// </summary>
    public GameObject[] EvoParts;

    /// <summary>
    /// 界面上选中宠物的动画，playSound 时放该宠物的技能音效
    /// </summary>
    public void PlayUISelect(int petId, bool playSound = true)
    {
        animator.SetTrigger("UI_Select");
        if (playSound)
        {
            // The sound index is the pet's offset from PetStartId, so pet 31 plays entry 0.
            MusicManager.PlayOneShotUI("宠物技能音效组", false, petId - PetManager.PetStartId);
        }
    }

    /// <summary>
    /// 只显示该进化阶段的外观
    /// </summary>
    public void ShowEvoPart(PetEvoQuality quality)
    {
        for (int i = 0; i < EvoParts.Length; i++)
        {
            EvoParts[i].SetActive(i == (int)quality);
        }
    }

    /// <summary>
    /// 进化动画，换成宠物当前阶段的外观
    /// </summary>
    public void PlayEvo(int petId)
    {
        animator.SetTrigger("Evo");
        // Stages 1..3 map to enum values 0..2, so stage 2 shows EvoParts[1].
        ShowEvoPart((PetEvoQuality)(PetManager.SharedPetManager().GetPetAttribute(petId).m_EvoLevel - 1));
    }
}
