// Stand-in for Spine's runtime (SkeletonAnimation and its AnimationState): nothing is drawn, so an animation set is not kept.
using UnityEngine;

/// <summary>
/// A Spine skeleton on a GameObject; the game calls state.SetAnimation on it.
/// </summary>
public class SkeletonAnimation : MonoBehaviour
{
    [System.NonSerialized]
    public Spine.AnimationState state = new Spine.AnimationState();
}

namespace Spine
{
    public class AnimationState
    {
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
        }
    }
}
