// Stand-in for Spine's runtime (SkeletonAnimation and its AnimationState): nothing is drawn; the animation set on each track is kept.
using System.Collections.Generic;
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
    public class Animation
    {
        public Animation(string name)
        {
            Name = name;
        }

        public string Name;
    }

    public class TrackEntry
    {
        internal TrackEntry(Animation animation)
        {
            Animation = animation;
        }

        public Animation Animation;
    }

    /// <summary>
    /// Keeps the current entry of each track.
    /// </summary>
    public class AnimationState
    {
        Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(new Animation(animationName));
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// The entry playing on the track, or null.
        /// </summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}
