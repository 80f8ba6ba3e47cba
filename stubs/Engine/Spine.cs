// Stand-in for the Spine runtime (Spine, Spine.Unity), written for this project from what the
// game's scripts in src/ call. Nothing is drawn: tracks, skins, attachments and slot colours are
// kept as plain state. The enums and interfaces of the runtime that came with the scripts stay in
// src/Spine. Host-side API for the tests: SkeletonData.AddAnimation/AddSkin/AddSlot,
// SkeletonDataAsset.SkeletonData, SkeletonAnimation.Initialize.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AtlasPage { }

    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }
        public float Duration { get; }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }

        public string Name { get; }
    }

    public class SlotData
    {
        public SlotData(string name, string attachmentName)
        {
            Name = name;
            AttachmentName = attachmentName;
        }

        public string Name { get; }
        /// <summary>The attachment shown in the setup pose (null for none).</summary>
        public string AttachmentName { get; }
    }

    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();
        public List<Skin> Skins { get; } = new List<Skin>();
        public List<SlotData> Slots { get; } = new List<SlotData>();

        public Animation AddAnimation(string name, float duration)
        {
            Animation animation = new Animation(name, duration);
            Animations.Add(animation);
            return animation;
        }

        public Skin AddSkin(string name)
        {
            Skin skin = new Skin(name);
            Skins.Add(skin);
            return skin;
        }

        public SlotData AddSlot(string name, string setupAttachment = null)
        {
            SlotData slot = new SlotData(name, setupAttachment);
            Slots.Add(slot);
            return slot;
        }

        public Animation FindAnimation(string name) => Animations.Find(a => a.Name == name);

        public Skin FindSkin(string name) => Skins.Find(s => s.Name == name);
    }

    public class Slot
    {
        Color color = Color.white;

        public Slot(SlotData data)
        {
            Data = data;
            Attachment = data.AttachmentName;
        }

        public SlotData Data { get; }
        /// <summary>Name of the attachment shown, null for none.</summary>
        public string Attachment { get; set; }

        public void SetColor(Color c) { color = c; }
        public Color GetColor() => color;

        internal void SetToSetupPose()
        {
            Attachment = Data.AttachmentName;
            color = Color.white;
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
            foreach (SlotData slotData in data.Slots)
                Slots.Add(new Slot(slotData));
        }

        public SkeletonData Data { get; }
        public List<Slot> Slots { get; } = new List<Slot>();
        public Skin Skin { get; private set; }
        public bool FlipX { get; set; }
        public bool FlipY { get; set; }

        public void SetSkin(string skinName)
        {
            Skin = Data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
        }

        public void SetSlotsToSetupPose()
        {
            foreach (Slot slot in Slots)
                slot.SetToSetupPose();
        }

        public Slot FindSlot(string slotName) => Slots.Find(s => s.Data.Name == slotName);

        public void SetAttachment(string slotName, string attachmentName)
        {
            // Only the slot is looked up: any attachment name is stored, even one that no skin
            // holds, where the Spine runtime throws for an attachment it cannot find.
            Slot slot = FindSlot(slotName) ?? throw new ArgumentException("Slot not found: " + slotName, nameof(slotName));
            slot.Attachment = attachmentName;
        }
    }

    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, Animation animation, bool loop, float delay)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
            Delay = delay;
        }

        public float mixDuration;
        public float timeScale = 1f;

        public int TrackIndex { get; }
        public Animation Animation { get; }
        public bool Loop { get; }
        /// <summary>While current: seconds before TrackTime starts to advance. While queued: track
        /// time of the entry before it at which this one becomes current.</summary>
        public float Delay { get; internal set; }
        public float TrackTime { get; internal set; }
        /// <summary>The entry queued after this one, or null.</summary>
        public TrackEntry Next { get; internal set; }
    }

    public class AnimationState
    {
        internal static readonly Animation EmptyAnimation = new Animation("<empty>", 0f);

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        Animation Find(string animationName)
        {
            return data.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
        }

        /// <summary>Makes the animation current at once, dropping what was queued.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => Set(trackIndex, Find(animationName), loop);

        TrackEntry Set(int trackIndex, Animation animation, bool loop)
        {
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop, 0f);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Queues the animation. On an empty track it becomes current and waits delay before
        /// playing; otherwise it follows the last queued entry after delay seconds of that entry, or,
        /// when delay &lt;= 0, after that entry's duration less mix plus delay.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => Add(trackIndex, Find(animationName), loop, delay, 0f);

        TrackEntry Add(int trackIndex, Animation animation, bool loop, float delay, float mix)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                TrackEntry first = Set(trackIndex, animation, loop);
                first.Delay = delay;
                first.mixDuration = mix;
                return first;
            }
            while (last.Next != null)
                last = last.Next;
            if (delay <= 0f)
                delay += last.Animation.Duration - mix;
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop, delay) { mixDuration = mix };
            last.Next = entry;
            return entry;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            TrackEntry entry = Set(trackIndex, EmptyAnimation, false);
            entry.mixDuration = mixDuration;
            return entry;
        }

        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay) => Add(trackIndex, EmptyAnimation, false, delay, mixDuration);

        public void SetEmptyAnimations(float mixDuration)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null)
                    SetEmptyAnimation(i, mixDuration);
            }
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count)
                tracks[trackIndex] = null;
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        /// <summary>
        /// Only track times advance here, and queued entries take over when their time comes: there
        /// is no mixing, no events, and nothing is applied to the skeleton. An empty animation
        /// stays current for good, where the Spine runtime clears that track once the empty entry's
        /// mix has run out.
        /// </summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                float d = delta;
                if (entry.Delay > 0f)
                {
                    entry.Delay -= d;
                    if (entry.Delay > 0f)
                        continue;
                    d = -entry.Delay;
                    entry.Delay = 0f;
                }
                entry.TrackTime += d * entry.timeScale;
                while (entry.Next != null && entry.TrackTime >= entry.Next.Delay)
                {
                    TrackEntry next = entry.Next;
                    next.TrackTime = entry.TrackTime - next.Delay;
                    next.Delay = 0f;
                    entry.Next = null;
                    entry = next;
                }
                tracks[i] = entry;
            }
        }
    }
}

namespace Spine.Unity
{
    public class MeshGenerator { }

    public class SkeletonDataAsset : UnityEngine.Object
    {
        /// <summary>Host side: the data this asset holds.</summary>
        public SkeletonData SkeletonData { get; set; }

        /// <summary>
        /// The quiet flag is ignored and nothing is loaded: the data the host set is returned as it
        /// stands, where the runtime reads it from the asset's exported files.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet) => SkeletonData;
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;
        public bool valid;
        public Skeleton skeleton;
        public Spine.AnimationState state;

        /// <summary>Builds skeleton and state from skeletonDataAsset; valid when it holds data.</summary>
        public void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            SkeletonData data = skeletonDataAsset == null ? null : skeletonDataAsset.GetSkeletonData(false);
            valid = data != null;
            skeleton = valid ? new Skeleton(data) : null;
            state = valid ? new Spine.AnimationState(data) : null;
        }

        void Awake() => Initialize(false);

        void Update() => Update(Time.deltaTime);

        /// <summary>
        /// Advances the animation state only. The runtime's SkeletonAnimation.Update also applies
        /// the state to the skeleton, so here slots and attachments change only through direct
        /// calls.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (valid)
                state.Update(deltaTime * timeScale);
        }

        internal override void OnCopied()
        {
            base.OnCopied();
            Initialize(true);
        }
    }
}
