/*
 * Beast-hitting panel. Each hit adds hitCoin gold through ItemManager, then asks BeastImpl to show
 * a floating "+N" tip. ShowCoinNumTips clones a hidden template under the panel and tweens it
 * upward.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 打怪兽界面：点中怪兽得金币，在击中处飘出获得的金币数
/// </summary>
public class KillBeastPanel : MonoBehaviour
{
    public const string Name = "KillBeastPanel";
    public static KillBeastPanel instance;
    /// <summary>
    /// 打怪兽玩法经此接口调用界面（程序启动时放入 BeastImp）
    /// </summary>
    public static BeastInterface BeastImpl;

    /// <summary>
    /// 金币数提示（模板，显示时复制一份）
    /// </summary>
    public MonsterWorldItem coinTipPrefab;
    public float tipRise = 80f;
    public float tipTime = 1f;
    public Transform beast;
    public int hitCoin = 10;  //点中一次得的金币

    void Awake()
    {
        instance = this;
        // The template stays hidden, so only clones appear.
        coinTipPrefab.gameObject.SetActive(false);
    }

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnHitBeast()
    {
        ItemManager.instance.AddItem(ItemID.金币, hitCoin);
        // BeastImpl is assigned in LTUIInterface.Awake, so that must run before any hit.
        BeastImpl.ShowCoinNumTips(hitCoin, beast.position);
    }

    public void ShowCoinNumTips(int num, Vector3 fromPos)
    {
        MonsterWorldItem tip = Instantiate(coinTipPrefab, transform);
        tip.gameObject.SetActive(true);
        tip.Init(fromPos, "+" + num, tipTime, Vector3.one);
        // e.g. tipRise 80 and tipTime 1 lift the tip 80 units over one second.
        tip.transform.DOLocalMoveY(tip.transform.localPosition.y + tipRise, tipTime);
    }
}
