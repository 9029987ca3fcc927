// Stand-in for the Spine runtime and Spine for Unity (Spine, Spine.Unity, Spine.Unity.Modules), the
// part that src/Spine does not hold: own code written from the game's callers. A skeleton has
// only animation names, durations, event times and skin names; nothing is posed or drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skin
    {
        internal Skin(string name)
        {
            this.name = name;
        }

        internal readonly string name;
    }

    public class RegionAttachment { }

    public class MeshAttachment { }

    public class BoundingBoxAttachment { }

    public class PathAttachment { }

    public class PointAttachment { }

    public class ClippingAttachment { }

    public class AtlasPage { }

    public class ExposedList<T> { }

    public class EventData
    {
        public string name;

        public string Name { get { return name; } }
    }

    public class Event
    {
        internal Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; private set; }
    }

    public class Animation
    {
        public string name;
        public float duration;
        internal readonly List<KeyValuePair<float, EventData>> events = new List<KeyValuePair<float, EventData>>();
    }

    public class SkeletonData
    {
        internal readonly List<Animation> animations = new List<Animation>();
        internal readonly List<Skin> skins = new List<Skin>();

        public Animation FindAnimation(string animationName) { return animations.Find(a => a.name == animationName); }

        /// <summary>
        /// "default" is always there, as every Spine skeleton has a default skin.
        /// </summary>
        public Skin FindSkin(string skinName)
        {
            return skins.Find(s => s.name == skinName) ?? (skinName == "default" ? new Skin("default") : null);
        }
    }

    public class Bone
    {
        internal Bone(string name)
        {
            this.name = name;
        }

        internal readonly string name;

        /// <summary>
        /// The world position of the object named like the bone under the given skeleton object
        /// (searched at any depth), or that object's own position when there is none.
        /// </summary>
        public Vector3 GetWorldPosition(Transform parentTransform)
        {
            Transform found = Find(parentTransform, name);
            return (found ?? parentTransform).position;
        }

        private static Transform Find(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                Transform found = child.name == name ? child : Find(child, name);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Skeleton
    {
        internal Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        internal Skin Skin { get; private set; }

        /// <summary>
        /// Throws for a skin the skeleton data does not have, as Spine does.
        /// </summary>
        public void SetSkin(string skinName)
        {
            Skin skin = Data.FindSkin(skinName);
            if (skin == null)
            {
                throw new ArgumentException("Skin not found: " + skinName, "skinName");
            }
            Skin = skin;
        }

        public void SetSlotsToSetupPose()
        {
        }

        public Bone FindBone(string boneName) { return new Bone(boneName); }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal int trackIndex;
        internal bool loop;
        /// <summary>
        /// Negative until the first update, so events at time 0 fire then.
        /// </summary>
        internal float time = -1;

        public Animation Animation { get { return animation; } }
    }

    /// <summary>
    /// Plays one animation per track. Update moves each track on by the delta time, fires Event at
    /// the event times passed and loops; a non-looping animation holds its last frame.
    /// </summary>
    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public event TrackEntryEventDelegate Event;

        /// <summary>
        /// Throws for an animation the skeleton data does not have, as Spine does.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry { animation = animation, trackIndex = trackIndex, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count)
            {
                tracks[trackIndex] = null;
            }
        }

        public void ClearTracks() { tracks.Clear(); }

        public bool Apply(Skeleton skeleton) { return tracks.Exists(t => t != null); }

        internal void Update(float delta)
        {
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry == null)
                {
                    continue;
                }
                float duration = entry.animation.duration;
                float from = entry.time;
                float to = Math.Max(from, 0) + delta;
                if (!entry.loop && to > duration)
                {
                    to = Math.Max(duration, Math.Max(from, 0));
                }
                entry.time = to;
                foreach (KeyValuePair<float, EventData> e in entry.animation.events)
                {
                    // The event's times in every pass through a looping animation, once otherwise.
                    double first = entry.loop && duration > 0 ? Math.Max(0, Math.Floor((from - e.Key) / duration) + 1) : 0;
                    for (double at = e.Key + first * duration; at <= to; at += duration)
                    {
                        if (at > from && Event != null && ReferenceEquals(GetCurrent(entry.trackIndex), entry))
                        {
                            Event(entry, new Event(e.Value));
                        }
                        if (!entry.loop || duration <= 0)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class MeshGenerator { }

    /// <summary>
    /// Asset JSON: {"scriptableObject":"Spine.Unity.SkeletonDataAsset","fields":{"animations":
    /// [{"name":"IDLE","duration":1.0,"events":[{"name":"xing","time":0.1}]}],"skins":["default"]}}.
    /// </summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        public List<AnimationInfo> animations;
        public List<string> skins;
        private SkeletonData data;

        [Serializable]
        public class AnimationInfo
        {
            public string name;
            public float duration;
            public List<EventInfo> events;
        }

        [Serializable]
        public class EventInfo
        {
            public string name;
            public float time;
        }

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (data == null)
            {
                data = new SkeletonData();
                Dictionary<string, EventData> events = new Dictionary<string, EventData>();
                foreach (AnimationInfo info in animations)
                {
                    Animation animation = new Animation { name = info.name, duration = info.duration };
                    foreach (EventInfo e in info.events)
                    {
                        if (!events.ContainsKey(e.name))
                        {
                            events[e.name] = new EventData { name = e.name };
                        }
                        animation.events.Add(new KeyValuePair<float, EventData>(e.time, events[e.name]));
                    }
                    animation.events.Sort((x, y) => x.Key.CompareTo(y.Key));
                    data.animations.Add(animation);
                }
                foreach (string skin in skins)
                {
                    data.skins.Add(new Skin(skin));
                }
            }
            return data;
        }
    }

    /// <summary>
    /// Builds its skeleton and animation state from skeletonDataAsset on Awake (or when first asked
    /// for them) with initialSkinName, starts the serialized animation name, and moves the
    /// animation on each Update by deltaTime times timeScale.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        [SerializeField]
        private string _animationName;
        public bool loop;
        public Spine.AnimationState state;
        public Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize();
                return skeleton;
            }
        }

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize();
                return state;
            }
        }

        /// <summary>
        /// Reads the animation playing on track 0. Setting a name other than the last one set plays
        /// it on track 0 with loop; null or empty clears the track.
        /// </summary>
        public string AnimationName
        {
            get
            {
                if (state == null)
                {
                    return _animationName;
                }
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.animation.name;
            }
            set
            {
                Initialize();
                if (_animationName == value)
                {
                    return;
                }
                _animationName = value;
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        private void Awake()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (state != null || skeletonDataAsset == null)
            {
                return;
            }
            SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
            skeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
            {
                skeleton.SetSkin(initialSkinName);
            }
            state = new Spine.AnimationState(data);
            if (!string.IsNullOrEmpty(_animationName) && data.FindAnimation(_animationName) != null)
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }

        public void ClearState()
        {
            if (state != null)
            {
                state.ClearTracks();
            }
        }

        public void Update()
        {
            if (state != null)
            {
                state.Update(Time.deltaTime);
            }
        }
    }

    public class SkeletonUtility : MonoBehaviour { }

    public class SkeletonUtilityBone : MonoBehaviour
    {
        public Mode mode;

        public enum Mode
        {
            Follow,
            Override,
        }
    }
}

namespace Spine.Unity.Modules
{
    /// <summary>
    /// Apply turns the skeleton into a ragdoll: a child named after startingBoneName (the root
    /// bone, "root", when empty) with a falling Rigidbody2D on colliderLayer, made once.
    /// </summary>
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public string startingBoneName = "";
        public int colliderLayer;

        public void Apply()
        {
            string boneName = string.IsNullOrEmpty(startingBoneName) ? "root" : startingBoneName;
            Transform bone = transform.Find(boneName);
            if (bone == null)
            {
                bone = new GameObject(boneName).transform;
                bone.SetParent(transform, false);
            }
            bone.gameObject.layer = colliderLayer;
            if (bone.GetComponent<Rigidbody2D>() == null)
            {
                bone.gameObject.AddComponent<Rigidbody2D>();
            }
        }
    }
}
