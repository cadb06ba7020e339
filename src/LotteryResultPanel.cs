/*
 * Shows lottery rewards. The static Show method opens the panel, stores the type, source and
 * parameter on the instance set in Awake, and starts the ShowRewardList coroutine. That coroutine
 * fetches the rewards from OpenEggManager and adds them to ItemManager straight away. It then
 * spawns one item per reward, and each item tweens from 0.2 scale into its grid slot. While isAni
 * is true, closing and buying again are refused with a tip. The buy buttons repeat a purchase, and
 * on success they close this panel and call Show again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LotteryResultPanel : MonoBehaviour
{
    public const string Name = "LotteryResultPanel";
    /// <summary>
    /// Show calls ShowPanel before touching instance, so Awake must already have run on the panel
    /// by that point.
    /// </summary>
    public static LotteryResultPanel instance;
    public LotteryType lotteryType;
    public Transform rewardContainer;

    public GameObject[] rewardPrefab;
    public GameObject lotteryItemPrefab;

    private List<GameObject> rewardObjs;

	public Vector3 danPos = new Vector3(0, -300, 0);
    public Vector3 tenPos = new Vector3(-200, -200, 0);
	public float aniDuration = 0.2f;
	public float rewardYDis = 100;
	public float rewardXDis = 100;
	public int oneLineCount = 5;
    /// <summary>
    /// 开蛋内容
    /// </summary>
    private OpenEggItem openInfos;
    private OpenEggFrom from;
    private OpenEggParam pamara;

    void Awake()
    {
        instance = this;
    }

    public static void Show(LotteryType _type, OpenEggFrom _from, OpenEggParam _parama = null)
    {

        UIManager.instance.ShowPanel(Name, 0);
        instance.lotteryType = _type;
        instance.from = _from;
        instance.pamara = _parama;
        // The coroutine is started by its string name, so this string must keep matching the
        // method name ShowRewardList.
        instance.StartCoroutine("ShowRewardList");
    }
    /// <summary>
    /// Only the super path sets this flag, so the single-draw animation does not block closing or
    /// buying.
    /// </summary>
    private bool isAni = false;
    IEnumerator ShowRewardList()
    {
        int rewardCount = 1;

        if (lotteryType == LotteryType.NORMAL)
        {
            MusicManager.instance.PlayDanChou();
            rewardCount = 1;
            Vector3 pos = danPos;
            GameObject go = rewardContainer.AddChild(lotteryItemPrefab);
            go.transform.localScale = Vector3.one * 0.2f;
            Vector3 targetPos = GetTargetPos(0) + pos;
            go.transform.DOLocalMove(targetPos, aniDuration);
            go.transform.DOScale(Vector3.one, aniDuration);

            Item item = OpenEggManager.Instance.GetSingleItem(from);
            // The reward is added to the inventory before its animation starts.
            ItemManager.instance.AddItem(item.itemId, item.Count);
            go.GetComponent<ItemPrefab>().Init(item);
            // This fixed 0.3 second wait is slightly longer than the default 0.2 second tween.
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            isAni = true;
            MusicManager.instance.PlayTenChou();
            // Show's parameter defaults to null, but this line reads pamara.itemId, so a super
            // draw must always be given a parameter.
            openInfos = OpenEggManager.Instance.GetOpenEggItem(from, pamara.itemId);
            foreach (Item it in openInfos.items)
            {
                ItemManager.instance.AddItem(it.itemId, it.Count);
            }
            // The loop below indexes openInfos.items by this count, so items must hold at least
            // SuperCount entries.
            rewardCount = OpenEggManager.SuperCount;
            Vector3 pos = tenPos;

            for (int i = 0; i < rewardCount; i++)
            {
                GameObject go = rewardContainer.AddChild(lotteryItemPrefab);
                go.transform.localScale = Vector3.one * 0.2f;
                Vector3 targetPos = GetTargetPos(i) + pos;
                go.transform.DOLocalMove(targetPos, aniDuration);
                go.transform.DOScale(Vector3.one, aniDuration);


                go.GetComponent<ItemPrefab>().Init(openInfos.items[i]);
                // Each item waits for one tween's length before the next one spawns, which
                // staggers the reveal.
                yield return new WaitForSeconds(aniDuration);
            }
        }
        isAni = false;
        yield return null;
    }

	/// <summary>
	/// 获取奖励最终目标位置
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public Vector3 GetTargetPos(int index)
	{
		// With 5 items per row and a spacing of 100, index 7 gives row 2, so up = 100 and left = 2
		// * 100 = 200. The result is (200, -100, 0); adding tenPos (-200, -200) places it at (0,
		// -300).
		int hang = index / oneLineCount + 1;
		float up = (hang - 1)* rewardYDis;
		float left = index % oneLineCount * rewardXDis;

		return new Vector3(left, -up, 0);
	}

    public void OnClose()
    {
        // While isAni is true the panel stays open, so a running ten-draw animation cannot be cut
        // short.
        if(isAni)
        {
            UIManager.instance.showAlertTip("动画完毕后即可关闭");
        }
        else
            UIManager.instance.HidePanel(Name, true);
    }

    /// <summary>
    /// 切换到普通探索按钮
    /// </summary>
    public void OnNormal()
    {
        if(isAni)
        {
            UIManager.instance.showAlertTip("正在探索中，请稍后。");
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽奖品展示页面", "打开普通探险按钮");
        MusicManager.instance.PlayBtnClick();
        int price = 68;
        PayTools.BuyItem(1160, price, 1, PayPos.LOTTERY_NORMAL, OnBuyNormalResult);
    }

    private void OnBuyNormalResult(bool result)
    {
        if (result)
        {
            // This panel hides first, and then Show reopens the same instance and starts a fresh
            // coroutine with the new type.
            OnClose();
            OpenEggParam param = new OpenEggParam(-1, -1, 1, false, OpenEggParam.OpenEggReason.NORMAL);
            LotteryResultPanel.Show(LotteryType.NORMAL, OpenEggFrom.LOTTERY_NORMAL, param);
        }
    }

    /// <summary>
    /// 切换到神秘探险按钮
    /// </summary>
    public void OnSuper()
    {
        if (isAni)
        {
            UIManager.instance.showAlertTip("正在探索中，请稍后。");
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "十连抽奖品展示页面", "打开神秘探险按钮");
        MusicManager.instance.PlayBtnClick();
        int price = 69;
        PayTools.BuyItem(1160, price, 2, PayPos.LOTTERY_NORMAL, OnBuySuperlResult);
    }

    private void OnBuySuperlResult(bool result)
    {
        if (result)
        {
            OnClose();
            OpenEggParam param = new OpenEggParam(1, -1, 1, false, OpenEggParam.OpenEggReason.NORMAL);
            LotteryResultPanel.Show(LotteryType.SUPER, OpenEggFrom.LOTTERY_NORMAL, param);
        }
    }
}
