/*
 * Both play calls go through Play, which kills any running tween on the transform and starts a
 * DOScale or DOLocalMove. On completion it sends callWhenFinished to eventReceiver.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 简单补间动画：PlayForward 补间到 to，PlayReverse 补间回 from（本地位置或缩放），用时 duration
/// </summary>
public class SimpleTweenAni : MonoBehaviour
{
    public enum AniType
    {
        Position,
        Scale
    }

    public AniType type = AniType.Position;
    public Vector3 from;
    public Vector3 to;
    public float duration = 0.3f;
    /// <summary>
    /// 补间结束时收到 callWhenFinished 消息的物体（编辑器里设置）
    /// </summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    public void PlayForward()
    {
        if (type == AniType.Scale)
        {
            // Only forward snaps to from first, so forward always replays the whole way while
            // reverse starts from the current value.
            transform.localScale = from;
        }
        else
        {
            transform.localPosition = from;
        }
        Play(to);
    }

    public void PlayReverse()
    {
        Play(from);
    }

    private void Play(Vector3 target)
    {
        // Killing first keeps an interrupted tween from finishing later and firing OnFinished a
        // second time.
        transform.DOKill();
        if (type == AniType.Scale)
        {
            transform.DOScale(target, duration).OnComplete(OnFinished);
        }
        else
        {
            transform.DOLocalMove(target, duration).OnComplete(OnFinished);
        }
    }

    private void OnFinished()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
        }
    }
}
