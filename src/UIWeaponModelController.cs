/*
 * Drives a weapon model shown in the UI by switching groups of child objects on or off. It toggles
 * the effect objects, and it shows the appearance for one evolution quality. It can restart the
 * evolution effect and toggle the imbue effect. PlayEvo reads the weapon's current evolution level
 * from EquipManagerV2, so the model follows the stored equipment state rather than a value passed
 * in.
 */
using UnityEngine;

/// <summary>
/// 界面上的武器模型：特效、进化品质外观、进化 / 附魔特效
/// </summary>
public class UIWeaponModelController : MonoBehaviour
{
    [HowinInspectorLabel("武器特效")]
    public GameObject[] weaponPars = new GameObject[0];
    [HowinInspectorLabel("各进化品质外观（B A S）")]
    public GameObject[] evoParts = new GameObject[0];
    [HowinInspectorLabel("进化特效")]
    public GameObject evoEffect;
    [HowinInspectorLabel("附魔特效")]
    public GameObject imbueEffect;

    public void SetPars(bool show)
    {
        foreach (GameObject p in weaponPars)
        {
            // Every slot is dereferenced, so each entry in weaponPars must be assigned.
            p.SetActive(show);
        }
    }

    public void ShowEvoState(WeaponEvoQuality quality)
    {
        for (int i = 0; i < evoParts.Length; i++)
        {
            // Quality 1 (B) shows evoParts[0] and quality 3 shows evoParts[2]; a value of 0 or one
            // past the array length hides every part.
            evoParts[i].SetActive(i == (int)quality - 1);
        }
    }

    /// <summary>
    /// 进化后：播进化特效，换成武器当前品质的外观
    /// </summary>
    public void PlayEvo(int weaponId)
    {
        if (evoEffect != null)
        {
            // Switching it off before on makes it enable again even when it is already active, so
            // the effect replays.
            evoEffect.SetActive(false);
            evoEffect.SetActive(true);
        }
        ShowEvoState((WeaponEvoQuality)EquipManagerV2.instance.GetEquipAttribute(weaponId).m_EvoLevel);
    }

    public void ShowImbue(bool show)
    {
        if (imbueEffect != null)
        {
            imbueEffect.SetActive(show);
        }
    }
}
