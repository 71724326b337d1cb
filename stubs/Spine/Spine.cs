// Stand-in for the Spine runtime: skeleton data and an animation state that keeps its tracks and times them.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class EventData
    {
        public string Name { get; private set; }
        public EventData(string name) { Name = name; }
    }

    // A keyed event of an animation, fired when the track's time passes Time.
    public class Event
    {
        public EventData Data { get; private set; }
        public float Time { get; private set; }
        public Event(float time, EventData data) { Time = time; Data = data; }
    }

    public class Animation
    {
        public string Name { get; private set; }
        public float Duration { get; set; }
        public readonly List<Event> Events = new List<Event>();

        public Animation(string name, float duration = 1f) { Name = name; Duration = duration; }
    }

    public class Skin
    {
        public string Name { get; private set; }
        public Skin(string name) { Name = name; }
    }

    public class SkeletonData
    {
        public readonly List<Animation> Animations = new List<Animation>();

        // Animations are looked up by name; one not set up yet is added with the default duration.
        public Animation FindAnimation(string animationName)
        {
            // A missing name gets a new animation with a duration of 1 in this stub, unlike Spine,
            // where FindAnimation returns null.
            Animation found = Animations.Find(a => a.Name == animationName);
            if (found == null)
            {
                found = new Animation(animationName);
                Animations.Add(found);
            }
            return found;
        }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; private set; }
        public Skin Skin { get; private set; }
        public bool FlipX;
        public float R = 1, G = 1, B = 1, A = 1;

        public Skeleton(SkeletonData data) { Data = data; }

        /// <summary>
        /// Any name gives a new skin in this stub, unlike Spine, which looks the skin up in the
        /// skeleton data and throws when it is not found.
        /// </summary>
        public void SetSkin(string skinName) { Skin = new Skin(skinName); }

        public void SetColor(UnityEngine.Color color)
        {
            R = color.r; G = color.g; B = color.b; A = color.a;
        }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop;
        public float TimeScale = 1;
        public float TrackTime;
        internal bool completed;

        public event AnimationState.TrackEntryDelegate Complete;

        public TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex; Animation = animation; Loop = loop;
        }

        internal void OnComplete() { if (Complete != null) Complete(this); }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public float TimeScale = 1;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, data.FindAnimation(animationName), loop);
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        // Advances every track, firing the keyed events passed and Complete at each end of the animation.
        public void Update(float delta)
        {
            // Keyed events and Complete fire here in Update, with no Apply step. In Spine they are
            // raised while the state is applied to a skeleton.
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry == null)
                    continue;
                float before = entry.TrackTime;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                float after = entry.TrackTime;
                float duration = entry.Animation.Duration;
                int firstLoop = 0, lastLoop = 0;
                if (entry.Loop && duration > 0)
                {
                    firstLoop = (int)Math.Floor(before / duration);
                    lastLoop = (int)Math.Floor(after / duration);
                }
                for (int loop = firstLoop; loop <= lastLoop; loop++)
                {
                    foreach (Event e in entry.Animation.Events.ToArray())
                    {
                        float at = loop * duration + e.Time;
                        if (at > before && at <= after && Event != null)
                            Event(entry, e);
                    }
                }
                int completions = lastLoop - firstLoop;
                if (!entry.Loop && !entry.completed && after >= duration)
                {
                    entry.completed = true;
                    completions = 1;
                }
                for (int i = 0; i < completions; i++)
                {
                    entry.OnComplete();
                    if (Complete != null)
                        Complete(entry);
                }
            }
        }
    }
}
