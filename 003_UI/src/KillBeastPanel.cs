using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打怪兽界面：打中怪兽时在击中处飘出获得的金币数
/// </summary>
public class KillBeastPanel : MonoBehaviour
{
    public const string Name = "KillBeastPanel";
    public static KillBeastPanel instance;
    /// <summary>打怪兽玩法经此接口调用界面（程序启动时放入 BeastImp）</summary>
    public static BeastInterface BeastImpl;

    /// <summary>金币数提示（模板，显示时复制一份）</summary>
    public Text coinTipPrefab;
    public float tipRise = 80f;
    public float tipTime = 1f;

    void Awake()
    {
        instance = this;
        coinTipPrefab.gameObject.SetActive(false);
    }

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public void ShowCoinNumTips(int num, Vector3 fromPos)
    {
        GameObject tip = (GameObject)Instantiate(coinTipPrefab.gameObject, transform);
        tip.SetActive(true);
        tip.transform.position = fromPos;
        tip.GetComponent<Text>().text = "+" + num;
        tip.transform.DOLocalMoveY(tip.transform.localPosition.y + tipRise, tipTime).OnComplete(() => Destroy(tip));
    }
}
