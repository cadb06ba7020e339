/*
 * Controls the store panel through a static instance set in Awake. Show opens the panel via
 * UIManager at depth 1200 or higher and plays the opening tween. OnEnable initialises each
 * StoreItem, hides the 1021 gift unless DataController allows it, and shows the page arrows only
 * when more items are visible than fit on one page. Paging tweens the content x to leftPosX or
 * rightPosX over 0.3 s; MoveGrid picks one by comparing with middlePosX. OnClose reverses the
 * tween and hides the panel after AniTime. The panel name differs on iOS or in iOS test mode.
 */
#pragma warning disable 0618
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class StoreUI : MonoBehaviour
{
    [HowinInspectorLabel("动画时间")]
    public float AniTime = 0;
    public float leftPosX = 321;
    public float rightPosX = -272;
    float middlePosX = 0;

    public List<StoreItem> storeItems;

    public static StoreUI instance;

    /// <summary>
    /// Both Show and closeDelay use this name, so they open and hide the same platform-specific
    /// panel.
    /// </summary>
    private static string Name
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||   // if ios
                TestIOS.instance.isTestIOS)
            {
                return "StorePanel_ios";
            }
            else
            {
                return "StorePanel";
            }
        }
    }
    private void Awake()
    {
        instance = this;
    }

    public Transform contentPos;

    [HowinInspectorLabel("使用动画")]
    public bool OpenWithAni = false;
    public SimpleTweenAni OpenAni;

    /// <summary>
    /// 一页个数
    /// </summary>
    public int m_PageCount = 6;

    public GameObject getFreeDiamondBtn;

    private void OnEnable()
    {
        // Counts every item, then subtracts the hidden gift. For example, seven items with the
        // gift hidden give 6, which is not above m_PageCount 6, so the arrows are hidden. Init
        // runs even for items that are then hidden.
        int shownCount = 0;
        foreach (StoreItem storeItem in storeItems)
        {
            storeItem.Init();
            shownCount++;
            if (storeItem.Is_Gift && storeItem.m_GiftID == 1021)
            {
                if(DataController.IsShowSuperPrivilegeGift() && !DataController.IsSuperPrivilegeBought())
                {
                    storeItem.gameObject.SetActive(true);
                }
                else
                {
                    storeItem.gameObject.SetActive(false);
                    shownCount--;
                }
                
            }
        }

        if(shownCount > m_PageCount)
        {
            objLeftBtn.SetActive(true);
            objRightBtn.SetActive(true);
        }
        else
        {
            objLeftBtn.SetActive(false);
            objRightBtn.SetActive(false);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||   // if ios
                TestIOS.instance.isTestIOS)
        {
            getFreeDiamondBtn.SetActive(true);
        }
        else
        {
            getFreeDiamondBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Depth is clamped to at least 1200: Show(0) uses 1200, while 1500 is kept. initPage relies on
    /// instance having been set in Awake.
    /// </summary>
    public static void Show(int depth = 0)
    {
        if(depth < 1200)
        {
            depth = 1200;
        }
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public GameObject objLeftBtn;
    public GameObject objRightBtn;

    private void initPage()
    {
        if (OpenWithAni)
        {
            OpenAni.PlayForward();
        }
    }

    float tempTime = 0;
    
    public void OnClose()
    {
        if(OpenWithAni)
        {
            OpenAni.PlayReverse();
        }
        // The hide waits AniTime only when the reverse tween played; otherwise the delay is 0.
        tempTime = OpenWithAni ? AniTime : 0;
        StartCoroutine("closeDelay");
    }
    IEnumerator closeDelay()
    {
        yield return new WaitForSeconds(tempTime);

        UIManager.instance.HidePanel(Name, false);
    }

    public void OnLeftClick()
    {
        contentPos.DOLocalMoveX(leftPosX, 0.3f);
    }

    public void OnRightClick()
    {
        contentPos.DOLocalMoveX(rightPosX, 0.3f);
    }

    /// <summary>
    /// Content x below middlePosX (0) snaps to rightPosX, otherwise to leftPosX. For example, x =
    /// -50 moves to -272, and x = 40 moves to 321.
    /// </summary>
    public void MoveGrid()
    {
        if (contentPos.localPosition.x < middlePosX)
        {
            OnRightClick();
        }
        else
        {
            OnLeftClick();
        }
    }
}
