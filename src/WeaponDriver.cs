/*
 * Updates the weapon held by the character when the upgrade animation reaches its midpoint. It
 * reads the evolution level of weaponId from EquipManagerV2, shows the matching appearance part
 * and restarts the upgrade effect. The static instance points at the last driver that woke and is
 * cleared only if that same driver is destroyed.
 */
using UnityEngine;

/// <summary>
/// 角色手上的武器：升级动画播到一半（UIDriverControl 转来的动画事件）时换成武器当前进化品质的外观并播特效
/// </summary>
public class WeaponDriver : MonoBehaviour
{
    public static WeaponDriver instance;

    public int weaponId = 850;
    [HowinInspectorLabel("各进化品质外观（B A S）")]
    public GameObject[] evoParts = new GameObject[0];
    [HowinInspectorLabel("升级特效")]
    public GameObject upgradeEffect;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void OnGunUpgradeHalf()
    {
        int evo = EquipManagerV2.instance.GetEquipAttribute(weaponId).m_EvoLevel;
        for (int i = 0; i < evoParts.Length; i++)
        {
            // Evolution level 1 shows evoParts[0]; level 0 hides every part.
            evoParts[i].SetActive(i == evo - 1);
        }
        if (upgradeEffect != null)
        {
            // Turning the effect off and back on makes it replay even when it is already active.
            upgradeEffect.SetActive(false);
            upgradeEffect.SetActive(true);
        }
    }
}
