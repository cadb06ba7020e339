using DG.Tweening;
using UnityEngine;

/// <summary>
/// 简单补间动画：PlayForward 补间到 to，PlayReverse 补间回 from（本地位置或缩放），用时 duration
/// </summary>
public class SimpleTweenAni : MonoBehaviour
{
    /// <summary>补间的属性</summary>
    public enum AniType
    {
        Position,
        Scale
    }

    public AniType type = AniType.Position;
    public Vector3 from;
    public Vector3 to;
    public float duration = 0.3f;

    public void PlayForward()
    {
        Play(to);
    }

    public void PlayReverse()
    {
        Play(from);
    }

    private void Play(Vector3 target)
    {
        transform.DOKill();
        if (type == AniType.Scale)
        {
            transform.DOScale(target, duration);
        }
        else
        {
            transform.DOLocalMove(target, duration);
        }
    }
}
