/*
 * Panels live in a name-to-object map and a depth map keyed by object, and sibling order under
 * UIRoot follows depth so later children draw on top. ShowPanel creates a panel on first use,
 * records its depth, sets local z to minus the depth, and moves the panel below any sibling with a
 * greater depth. GetPanel drops entries whose object was destroyed elsewhere. GetTopPanel scans
 * from the last child for the first active registered panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理：按名字从 Resources/UI/&lt;name&gt; 加载面板（只加载一次，放在 UIRoot 下），
/// 按深度排序显示、隐藏或销毁；顶层面板；飘字提示
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    /// <summary>
    /// 面板的父节点
    /// </summary>
    public Transform UIRoot;

    /// <summary>
    /// 飘字提示的父节点
    /// </summary>
    public GameObject AlertTipPanel;

    private GameObject alertTip;
    private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    private Dictionary<GameObject, int> depths = new Dictionary<GameObject, int>();

    /// <summary>
    /// 飘字提示模板（Resources/UI/AlertTip：Text + AlertItem）
    /// </summary>
    public GameObject AlertTip
    {
        get
        {
            if (alertTip == null)
            {
                alertTip = Resources.Load<GameObject>("UI/AlertTip");
            }
            return alertTip;
        }
    }

    void Awake()
    {
        instance = this;
        if (UIRoot == null)
        {
            UIRoot = transform;
        }
        if (AlertTipPanel == null)
        {
            AlertTipPanel = new GameObject("AlertTipPanel");
            AlertTipPanel.transform.SetParent(transform, false);
        }
    }

    /// <summary>
    /// 显示面板（第一次显示时创建，Awake 在返回前已执行），深度大的在上面
    /// </summary>
    public void ShowPanel(string name, int depth = 0)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
        {
            panel = Instantiate(Resources.Load<GameObject>("UI/" + name), UIRoot);
            panels[name] = panel;
        }
        // The depth is stored before sorting so DepthOf treats this panel like the others;
        // reshowing an existing panel with a new depth re-sorts it.
        depths[panel] = depth;
        Transform t = panel.transform;
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -depth);
        t.SetAsLastSibling();
        // Insertion step: starting just under the panel, it walks down while the sibling's depth
        // is greater. For example, siblings at depths 0, 200 and the alert layer (int.MaxValue)
        // with a new depth of 100 end up as 0, 100, 200, alert. Equal depths keep the newer panel
        // above.
        for (int i = UIRoot.childCount - 2; i >= 0 && DepthOf(UIRoot.GetChild(i)) > depth; i--)
        {
            t.SetSiblingIndex(i);
        }
        panel.SetActive(true);
    }

    /// <summary>
    /// 隐藏面板；destroy 为 true 时销毁它，下次显示重新创建
    /// </summary>
    public void HidePanel(string name, bool destroy = false)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
        {
            return;
        }
        panel.SetActive(false);
        if (destroy)
        {
            panels.Remove(name);
            depths.Remove(panel);
            Destroy(panel);
        }
    }

    /// <summary>
    /// 已创建的面板（显示或隐藏），没有则为 null
    /// </summary>
    public GameObject GetPanel(string name)
    {
        GameObject panel;
        // A destroyed panel compares equal to null under Unity's object equality, so the stale
        // entry is removed and the caller recreates the panel.
        if (panels.TryGetValue(name, out panel) && panel == null)
        {
            panels.Remove(name);
            depths.Remove(panel);
            panel = null;
        }
        return panel;
    }

    /// <summary>
    /// 最上层的显示中的面板
    /// </summary>
    public GameObject GetTopPanel()
    {
        for (int i = UIRoot.childCount - 1; i >= 0; i--)
        {
            GameObject go = UIRoot.GetChild(i).gameObject;
            // Children with no depth entry, such as the alert layer, are skipped.
            if (go.activeSelf && depths.ContainsKey(go))
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// 最上层面板的深度（没有面板时为 0）
    /// </summary>
    public int GetTopPanelZ()
    {
        GameObject top = GetTopPanel();
        // Zero with no active panel, so callers adding 200 open at depth 200.
        return top == null ? 0 : depths[top];
    }

    /// <summary>
    /// 调用面板上的方法
    /// </summary>
    public void CallPanelFunction(string name, string method, object arg)
    {
        GameObject panel = GetPanel(name);
        if (panel != null)
        {
            panel.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void showAlertTip(string tip)
    {
        this.showMyTips(tip, true);
    }

    /// <summary>
    /// 面板的深度；不是面板的子节点（如提示层）总在面板之上
    /// </summary>
    private int DepthOf(Transform child)
    {
        int depth;
        return depths.TryGetValue(child.gameObject, out depth) ? depth : int.MaxValue;
    }
}
