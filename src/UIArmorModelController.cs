/*
 * Drives a UI model's child Animator and its weapon effects. ShowPars turns every weaponPars
 * object on after parDelyTime and off again parLifeTime later. PlaySelect and ShowWeapon set
 * Animator parameters.
 */
using UnityEngine;

public class UIArmorModelController: MonoBehaviour {
	[HowinInspectorLabel("机甲特效挂这里")]
	public GameObject[] weaponPars;
	public float parDelyTime = 0.2f;
	[HowinInspectorLabel("特效总时长")]
	public float parLifeTime = 3.0f;
	Animator animator;

	void Awake () {
		animator = GetComponentInChildren<Animator>();
		if (animator == null) {
			HowinLog.Error("子物体没有animator");
		}

	}

	public void ShowPars()
    {
        // Invoke calls methods by name, so SetPars and HidePars must keep these names.
        Invoke("SetPars", parDelyTime);   
    }
    public void SetPars()
    {
	    HowinLog.Log("SetPars");
        foreach (var p in weaponPars)
        {
            p.SetActive(true);
        }

        Invoke("HidePars", parLifeTime);
    }

    public void HidePars()
    {
        foreach (var p in weaponPars)
        {
            p.SetActive(false);
        }
    }

    public void PlaySelect(int aniId = 0, bool fromLeft = true, bool isSelectIn = true)
    {
	    if (animator != null)
	    {
		    // Makes sure the Animator's object has a PlayerModelAniListener, so the select
		    // animation's events have a receiver that forwards them upward.
		    if (animator.GetComponent<PlayerModelAniListener>() == null)
		    {
			    animator.gameObject.AddComponent<PlayerModelAniListener>();
		    }
		    animator.SetTrigger("UI_IsPlaySelect");
		    animator.SetInteger("UI_SelectId", aniId);
		    animator.SetBool("UI_SelectLeft", fromLeft);
		    animator.SetBool("UI_SelectIn", isSelectIn);
	    }
	    else
	    {
		    HowinLog.Log("animator is null");
	    }
    }

    public void ShowWeapon(bool isWeapon)
    {
	    animator.SetBool("UIIsHaveWeapon", isWeapon);
    }

    
    public void PlayUpgrade(int roleId = 0)
    {
	    
    }

	
}
