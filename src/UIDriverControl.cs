/*
 * Forwards the half gun-upgrade action to WeaponDriver when an instance exists. isWork ignores any
 * call made while a forwarded call is still running.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDriverControl : MonoBehaviour {
    private bool isWork = false;

    public void OnGunUpgradeHalf()
    {
        if (isWork)
            return;
        isWork = true;
        if (WeaponDriver.instance != null)
        {
            WeaponDriver.instance.OnGunUpgradeHalf();
        }
        isWork = false;
    }

}
