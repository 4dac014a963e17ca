// Stand-in for spine-csharp 2.x (Esoteric Software's Spine runtime) as the game calls it: skeleton data, skeleton with
// bones and slots, animation state with tracks and the Start/End/Complete/Event delegates. Without art, every animation
// name exists with a default length and no events, and every bone or slot asked for exists at the origin; a test may
// give an animation its length and named events (Engine.DefineAnimation).
using System;
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : List<T>
    {
        /// <summary>
        /// Each read returns a fresh copy of exactly Count elements, so writes into it never reach
        /// the list, whereas spine-csharp's ExposedList hands out its backing array itself, which
        /// may be longer than Count.
        /// </summary>
        public T[] Items { get { return ToArray(); } }
    }

    public class EventData
    {
        public string name;
        public EventData(string name) { this.name = name; }
        public string Name { get { return name; } }
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public float Time { get; private set; }
        public Event(float time, EventData data) { Time = time; Data = data; }
        public override string ToString() { return Data.Name; }
    }

    // one animation of a skeleton (spine-csharp's Animation; named apart so that it never hides UnityEngine.Animation)
    public class AnimationData
    {
        public string name;
        public float duration;
        internal readonly List<Event> events = new List<Event>();
        public AnimationData(string name, float duration) { this.name = name; this.duration = duration; }
        public string Name { get { return name; } }

        // events with lastTime < time <= event time, wrapping for loops
        internal void Fire(float lastTime, float time, bool loop, List<Event> fired)
        {
            if (loop && duration != 0f)
            {
                time %= duration;
                if (lastTime > 0f) lastTime %= duration;
            }
            if (lastTime > time)
            {
                Collect(lastTime, float.MaxValue, fired);
                lastTime = -1f;
            }
            Collect(lastTime, time, fired);
        }

        void Collect(float lastTime, float time, List<Event> fired)
        {
            foreach (Event e in events)
            {
                if (e.Time > lastTime && e.Time <= time) fired.Add(e);
            }
        }
    }

    public class Attachment
    {
        public string Name { get; private set; }
        public Attachment(string name) { Name = name; }
    }

    public class Skin
    {
        public string Name { get; private set; }
        public Skin(string name) { Name = name; }
        public Attachment GetAttachment(int slotIndex, string name) { return new Attachment(name); }
    }

    public class BoneData
    {
        public string Name { get; private set; }
        public BoneData(string name) { Name = name; }
    }

    public class SlotData
    {
        public string Name { get; private set; }
        public SlotData(string name) { Name = name; }
    }

    public class SkeletonData
    {
        public string Name = "";
        readonly Dictionary<string, AnimationData> m_Animations = new Dictionary<string, AnimationData>();
        public Skin DefaultSkin = new Skin("default");
        public float defaultDuration = 1f;

        /// <summary>
        /// An unknown name is added with defaultDuration and no events, so this never gives null
        /// and the not-found throw in AnimationState.SetAnimation is never reached here, unlike
        /// spine-csharp, which returns null for a name the data lacks.
        /// </summary>
        public AnimationData FindAnimation(string name)
        {
            AnimationData a;
            if (!m_Animations.TryGetValue(name, out a))
            {
                a = new AnimationData(name, defaultDuration);
                m_Animations[name] = a;
            }
            return a;
        }

        internal AnimationData Define(string name, float duration, IEnumerable<KeyValuePair<float, string>> events)
        {
            AnimationData a = FindAnimation(name);
            a.duration = duration;
            a.events.Clear();
            foreach (KeyValuePair<float, string> e in events) a.events.Add(new Event(e.Key, new EventData(e.Value)));
            a.events.Sort((x, y) => x.Time.CompareTo(y.Time));
            return a;
        }
    }

    public class Bone
    {
        internal Skeleton m_Skeleton;
        public BoneData Data { get; private set; }
        public float x, y, rotation;
        /// <summary>
        /// Only the bone's own x is used, mirrored by the skeleton's flip, with no parent bones and
        /// no skeleton position, whereas spine-csharp's world values combine the parent chain and
        /// the skeleton's position.
        /// </summary>
        public float worldX { get { return m_Skeleton.flipX ? -x : x; } }
        public float worldY { get { return m_Skeleton.flipY ? -y : y; } }
        public float WorldX { get { return worldX; } }
        public float WorldY { get { return worldY; } }
        public float WorldRotationX { get { return m_Skeleton.flipX ? 180f - rotation : rotation; } }
        internal Bone(BoneData data, Skeleton skeleton) { Data = data; m_Skeleton = skeleton; }
    }

    public class Slot
    {
        public SlotData Data { get; private set; }
        public Attachment Attachment { get; set; }
        internal Slot(SlotData data) { Data = data; Attachment = new Attachment(data.Name); }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; private set; }
        public bool flipX, flipY;
        public float x, y;
        readonly ExposedList<Bone> m_Bones = new ExposedList<Bone>();
        readonly ExposedList<Slot> m_Slots = new ExposedList<Slot>();
        public Skeleton(SkeletonData data) { Data = data; }

        public bool FlipX { get { return flipX; } set { flipX = value; } }
        public ExposedList<Slot> Slots { get { return m_Slots; } }

        /// <summary>
        /// A missing bone is created at the origin and kept, so repeated calls return the same
        /// Bone, whereas spine-csharp returns null.
        /// </summary>
        public Bone FindBone(string name)
        {
            foreach (Bone b in m_Bones) if (b.Data.Name == name) return b;
            Bone bone = new Bone(new BoneData(name), this);
            m_Bones.Add(bone);
            return bone;
        }

        /// <summary>
        /// A missing slot is appended and its new index returned, whereas spine-csharp returns -1.
        /// </summary>
        public int FindSlotIndex(string name)
        {
            for (int i = 0; i < m_Slots.Count; i++) if (m_Slots[i].Data.Name == name) return i;
            m_Slots.Add(new Slot(new SlotData(name)));
            return m_Slots.Count - 1;
        }

        public void SetToSetupPose()
        {
            SetBonesToSetupPose();
            SetSlotsToSetupPose();
        }
        /// <summary>
        /// Empty here, so bones keep whatever x, y and rotation were set, whereas spine-csharp
        /// resets each bone to its setup values.
        /// </summary>
        public void SetBonesToSetupPose() { }
        public void SetSlotsToSetupPose() { foreach (Slot s in m_Slots) s.Attachment = new Attachment(s.Data.Name); }
    }

    public class TrackEntry
    {
        internal TrackEntry next;
        internal float delay, lastTime = -1f, endTime, time, timeScale = 1f;
        internal bool loop;
        public AnimationData animation;
        public AnimationData Animation { get { return animation; } }
        public float Time { get { return time; } set { time = value; } }
        public float TimeScale { get { return timeScale; } set { timeScale = value; } }
        public bool Loop { get { return loop; } set { loop = value; } }
        public TrackEntry Next { get { return next; } }

        public event AnimationState.StartEndDelegate Start, End;
        public event AnimationState.CompleteDelegate Complete;
        public event AnimationState.EventDelegate Event;
        internal void OnStart(AnimationState s, int i) { if (Start != null) Start(s, i); }
        internal void OnEnd(AnimationState s, int i) { if (End != null) End(s, i); }
        internal void OnComplete(AnimationState s, int i, int n) { if (Complete != null) Complete(s, i, n); }
        internal void OnEvent(AnimationState s, int i, Event e) { if (Event != null) Event(s, i, e); }
        public override string ToString() { return animation == null ? "<none>" : animation.name; }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; private set; }
        /// <summary>
        /// Holds no mix durations, so a queued entry's delay is never shortened by a mix as in
        /// spine-csharp, and tracks switch without cross-fading.
        /// </summary>
        public AnimationStateData(SkeletonData data) { SkeletonData = data; }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        public event StartEndDelegate Start, End;
        public event CompleteDelegate Complete;
        public event EventDelegate Event;

        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();
        readonly List<Event> m_Events = new List<Event>();
        public AnimationStateData Data { get; private set; }
        float m_TimeScale = 1f;
        public float TimeScale { get { return m_TimeScale; } set { m_TimeScale = value; } }

        public AnimationState(AnimationStateData data) { Data = data; }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            AnimationData animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, AnimationData animation, bool loop)
        {
            TrackEntry entry = NewEntry(animation, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(Data.SkeletonData.FindAnimation(animationName), loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last != null)
            {
                while (last.next != null) last = last.next;
                last.next = entry;
            }
            else
            {
                SetCurrent(trackIndex, entry);
            }
            if (delay <= 0f) delay = last != null ? delay + last.endTime : 0f;
            entry.delay = delay;
            return entry;
        }

        static TrackEntry NewEntry(AnimationData animation, bool loop)
        {
            return new TrackEntry { animation = animation, loop = loop, endTime = animation.duration };
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (m_Tracks.Count <= index) m_Tracks.Add(null);
            TrackEntry current = m_Tracks[index];
            if (current != null)
            {
                current.OnEnd(this, index);
                if (End != null) End(this, index);
            }
            m_Tracks[index] = entry;
            entry.OnStart(this, index);
            if (Start != null) Start(this, index);
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null) return;
            current.OnEnd(this, trackIndex);
            if (End != null) End(this, trackIndex);
            m_Tracks[trackIndex] = null;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < m_Tracks.Count; i++) ClearTrack(i);
            m_Tracks.Clear();
        }

        public void Update(float delta)
        {
            delta *= m_TimeScale;
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                TrackEntry current = m_Tracks[i];
                if (current == null) continue;
                float time = current.time + delta * current.timeScale;
                float endTime = current.endTime;
                current.time = time;
                // Completion is raised here in Update, ahead of this frame's events, whereas
                // spine-csharp 2.x raises it in Apply after them.
                bool completed = current.loop
                    ? endTime > 0f && current.lastTime % endTime > time % endTime
                    : current.lastTime < endTime && time >= endTime;
                if (completed)
                {
                    int count = endTime > 0f ? (int)(time / endTime) : 1;
                    current.OnComplete(this, i, count);
                    if (Complete != null) Complete(this, i, count);
                    if (i >= m_Tracks.Count || m_Tracks[i] != current) continue;
                }
                TrackEntry next = current.next;
                if (next != null)
                {
                    next.time = current.lastTime - next.delay;
                    if (next.time >= 0f) SetCurrent(i, next);
                }
                else if (!current.loop && current.lastTime >= current.endTime)
                {
                    ClearTrack(i);
                }
            }
        }

        /// <summary>
        /// Only fires events: nothing poses the skeleton, which spine-csharp's Apply does.
        /// </summary>
        public void Apply(Skeleton skeleton)
        {
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                TrackEntry current = m_Tracks[i];
                if (current == null) continue;
                m_Events.Clear();
                float time = current.time;
                if (!current.loop && time > current.endTime) time = current.endTime;
                current.animation.Fire(current.lastTime, time, current.loop, m_Events);
                foreach (Event e in m_Events.ToArray())
                {
                    current.OnEvent(this, i, e);
                    if (Event != null) Event(this, i, e);
                }
                current.lastTime = current.time;
            }
        }
    }
}
