using UnityEngine;

public class UIAnimatorControl : MonoBehaviour 
{
    public Animator animator;
    int roleIndex = 0;
    bool showEffect = false;
	private GameObject effect;
	// Use this for initialization
	void Awake () 
    {
        animator = GetComponentInChildren<Animator>();
        if(animator == null)
        {
            Debug.LogError("子物体没有animator");
		}
	}

    /// <summary>
    /// 播放选择界面里的shader
    /// </summary>
    /// <param name="aniId">具体动画参数</param>
    /// <param name="fromLeft">是从左边还是从右边</param>
    /// <param name="isSelectIn">是出现还是消失</param>
    public void PlaySelect(int aniId = 0, bool fromLeft = true, bool isSelectIn = true, bool isTakeWeapon = false)
    {
        if (animator != null)
        {
            roleIndex = aniId;
            //加上状态转化的监听
            if(animator.GetComponent<PlayerModelAniListener>() == null)
            {
                animator.gameObject.AddComponent<PlayerModelAniListener>();
            }
            animator.SetTrigger("UI_IsPlaySelect");
            animator.SetInteger("UI_SelectId", aniId);
            animator.SetBool("UI_SelectLeft", fromLeft);
            animator.SetBool("UI_SelectIn", isSelectIn);
            animator.SetBool("takeWeapon", isTakeWeapon);
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 播放ide动画（如果不是待机就切换过去） 和upgrade没关系，发这个消息的时候就保证已经换模型了
    /// </summary>
    public void PlayIdle(int roleId = 0)
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsPlayUpgradeIdle");
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 进入升级界面动画
    /// </summary>
    public void PlayEnterUpgrade()
    {
        if(animator!=null)
        {
            Debug.Log("PlayEnterUpgrade");
            animator.SetTrigger("UI_IsEnterUpgrade");
        }else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 播放升级动画
    /// </summary>
    public void PlayUpgrade(int roleId = 0)
    {
        if (animator != null)
        {
            if(roleId == 102)
            {
                animator.SetTrigger("UI_IsPlayUpgrade2");
            }else
            {
                animator.SetTrigger("UI_IsPlayUpgrade");
            }
            
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 播出受击动画
    /// </summary>
    public void PlayHurt(int roleId = 0)
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsPlatHurt");
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 播放在车子上的动画
    /// </summary>
    public void PlayOnDriver()
    {
        if (animator != null)
        {
            animator.SetTrigger("UI_IsOnDriver");
        }
        else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 播放趴在地上的动画
    /// </summary>
    public void PlayHunkerAnim()
    {
        if(animator != null)
        {
            animator.SetTrigger("HunkerTrigger");
        }else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 主城cg的选择了武器——>开始——>模型播放选择武器的动画
    /// </summary>
    public void PlayCGStartSelectRole()
    {
        if(animator != null)
        {
            animator.SetTrigger("CGStartSelectRole");
        }else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 当切换到新人物第一次播放特效开才播放特效
    /// </summary>
    public void ShowEffect()
    {
        showEffect = true;
    }

    /// <summary>
    /// 播放角色进门的特效
    /// </summary>
    public void ShowRoleEffect()
    {
        if(!showEffect)
        {
            return;
        }
        GameObject roleEffectPrefab = Resources.Load("Players/UISelectRoleEffect/RoleEffect" + (roleIndex + 1)) as GameObject;
        if (effect != null)
        {
            Destroy(effect);
        }
        effect = Instantiate(roleEffectPrefab) as GameObject;
        effect.transform.parent = this.transform;
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = Vector3.zero;
        //因为发射点要在骨头上因此只能动态绑定
        for (int i = 0; i < effect.transform.childCount; i++)
        {
            Transform t = effect.transform.GetChild(i);
            ParticleToBone toBone = t.GetComponent<ParticleToBone>();
            if (toBone == null)
            {
                continue;
            }
            Transform t2 = this.transform.FindChild(this.transform.GetChild(0).name + "/" + toBone.BoneName);
            if (t2 == null)
            {
                continue;
            }
            i--;
            t.transform.parent = t2;
            t.transform.localPosition = Vector3.zero;
        }
	}

    public void ShowBakeEffect()
    {
    }
}
