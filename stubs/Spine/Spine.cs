// Stand-in for the Spine runtime (spine-csharp 3.6): skeleton data with named animations of a set length, and an AnimationState whose entries complete in virtual time.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; private set; }
        public float Duration { get; set; }
    }

    public class SkeletonData
    {
        internal readonly List<Animation> m_animations = new List<Animation>();
        public Animation FindAnimation(string animationName) { return m_animations.Find(a => a.Name == animationName); }
    }

    public class Skeleton { }
    public class AtlasPage { }

    public class TrackEntry
    {
        internal int m_completed;
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public event AnimationState.TrackEntryDelegate Complete;
        internal void OnComplete() { Complete?.Invoke(this); }
    }

    /// <summary>One entry per track. Update moves each entry's time on and raises Complete when its animation reaches its end (at each loop's end when looping).</summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        internal readonly SortedDictionary<int, TrackEntry> m_tracks = new SortedDictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException("animation", "animation cannot be null.");
            var entry = new TrackEntry { Animation = animation, Loop = loop };
            m_tracks[trackIndex] = entry;
            return entry;
        }

        public void Update(float delta)
        {
            foreach (var entry in new List<TrackEntry>(m_tracks.Values))
            {
                entry.TrackTime += delta;
                if ((entry.Loop || entry.m_completed == 0) && entry.TrackTime >= entry.Animation.Duration * (entry.m_completed + 1))
                {
                    entry.m_completed++;
                    entry.OnComplete();
                }
            }
        }
    }
}
