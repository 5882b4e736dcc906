// Stand-in for Unity's Animator and legacy Animation (no Unity here): keeps parameters and the current state name;
// no animation playback.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }
    public enum HumanBodyBones { Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head, LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
    public class AnimatorOverrideController : RuntimeAnimatorController { }
    public class Avatar : Object { public bool isHuman => true; }
    public class AnimationClip : Object { public float length { get; set; } = 1f; public bool legacy { get; set; } }
    public class AnimatorControllerParameter { public string name; public AnimatorControllerParameterType type; }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float started;
        public bool IsName(string name) => stateName == name || (stateName != null && stateName.EndsWith("." + name));
        /// <summary>
        /// IsTag is always false in this stub, while Unity compares the tag set on the state in the
        /// controller.
        /// </summary>
        public bool IsTag(string tag) => false;
        public float length => 1f;
        /// <summary>
        /// This is the seconds since the state was played. Unity's normalizedTime is instead the
        /// fraction of the state's length, with whole loops in the integer part.
        /// </summary>
        public float normalizedTime => Time.time - started;
        public int shortNameHash => Animator.StringToHash(stateName ?? "");
        public int fullPathHash => shortNameHash;
        public float speed => 1f;
        public bool loop => false;
    }
    public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }

    /// <summary>A script on an Animator state: the Animator calls it when that state is entered, each frame in it, and on leaving.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, List<StateMachineBehaviour>> stateScripts = new Dictionary<string, List<StateMachineBehaviour>>();
        /// <summary>What the controller asset would hold: a state script on the named state.</summary>
        public void AddStateBehaviour(string stateName, StateMachineBehaviour b)
        {
            if (!stateScripts.TryGetValue(stateName, out var l)) stateScripts[stateName] = l = new List<StateMachineBehaviour>();
            l.Add(b);
        }
        List<StateMachineBehaviour> Scripts(string s) => s != null && stateScripts.TryGetValue(s, out var l) ? l : new List<StateMachineBehaviour>();
        readonly Dictionary<string, (float time, string method)[]> clipEvents = new Dictionary<string, (float, string)[]>();
        readonly List<(float at, string method)> pendingEvents = new List<(float, string)>();
        /// <summary>What the controller asset would hold: the trigger leads to the state of that name, whose clip
        /// calls these methods on this object (animation events) that many seconds in, unless another state is played first.</summary>
        public void AddClipEvents(string trigger, params (float time, string method)[] events) => clipEvents[trigger] = events;
        void Update()
        {
            foreach (var b in Scripts(state).ToArray()) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
            foreach (var e in pendingEvents.ToArray())
                if (pendingEvents.Contains(e) && e.at <= Time.time) { pendingEvents.Remove(e); gameObject.SendMessage(e.method, SendMessageOptions.DontRequireReceiver); }
        }
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        string state = "Idle";
        float stateStart;
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool isHuman => true;
        public bool isInitialized => true;
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public int layerCount => 1;
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public Vector3 bodyPosition { get => transform.position; set { } }
        public Quaternion bodyRotation { get => transform.rotation; set { } }
        public float humanScale => 1f;
        public AnimatorControllerParameter[] parameters => new AnimatorControllerParameter[0];
        /// <summary>The state last played (Play/CrossFade) — for the start's `show` and tests.</summary>
        public string CurrentState => state;

        /// <summary>
        /// This is not Unity's hash, so the ids differ from Unity's. The int overloads below also
        /// key on the id's decimal text, so a value set by hash is not read back by name, unlike
        /// Unity.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 0; foreach (var ch in name) h = h * 31 + ch; return h; } }
        public void SetFloat(string n, float v) => floats[n] = v;
        public void SetFloat(string n, float v, float damp, float dt) => floats[n] = v;
        public void SetFloat(int id, float v) => floats[id.ToString()] = v;
        public float GetFloat(string n) => floats.TryGetValue(n, out var v) ? v : 0f;
        public float GetFloat(int id) => GetFloat(id.ToString());
        public void SetInteger(string n, int v) => ints[n] = v;
        public void SetInteger(int id, int v) => ints[id.ToString()] = v;
        public int GetInteger(string n) => ints.TryGetValue(n, out var v) ? v : 0;
        public void SetBool(string n, bool v) => bools[n] = v;
        public void SetBool(int id, bool v) => bools[id.ToString()] = v;
        public bool GetBool(string n) => bools.TryGetValue(n, out var v) && v;
        public bool GetBool(int id) => GetBool(id.ToString());
        /// <summary>
        /// Only a trigger given to AddClipEvents changes state here, by playing the state of its
        /// name at once. Any other trigger just stays set, and no transition is taken as a Unity
        /// controller would take one.
        /// </summary>
        public void SetTrigger(string n)
        {
            triggers.Add(n);
            if (!enabled || !clipEvents.TryGetValue(n, out var events)) return;
            triggers.Remove(n);
            Play(n);
            foreach (var e in events) pendingEvents.Add((Time.time + e.time, e.method));
        }
        public void SetTrigger(int id) => triggers.Add(id.ToString());
        public void ResetTrigger(string n) => triggers.Remove(n);
        public void ResetTrigger(int id) => triggers.Remove(id.ToString());
        public bool IsTriggerSet(string n) => triggers.Contains(n);
        /// <summary>
        /// The switch and its exit and enter callbacks run inside this call, and layer and time are
        /// ignored. Unity switches states and calls these during the Animator's own update.
        /// </summary>
        public void Play(string s, int layer = -1, float t = 0f)
        {
            var old = GetCurrentAnimatorStateInfo(0);
            foreach (var b in Scripts(state).ToArray()) b.OnStateExit(this, old, 0);
            state = s; stateStart = Time.time;
            pendingEvents.Clear();
            foreach (var b in Scripts(state).ToArray()) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }
        public void Play(int hash, int layer = -1, float t = 0f) => Play(hash.ToString(), layer, t);
        public void PlayInFixedTime(string s, int layer = -1, float t = 0f) => Play(s);
        /// <summary>
        /// CrossFade is an instant Play with no blend, so IsInTransition stays false, unlike
        /// Unity's blend over the given duration.
        /// </summary>
        public void CrossFade(string s, float d, int layer = -1, float t = 0f) => Play(s);
        public void CrossFade(int hash, float d, int layer = -1, float t = 0f) => Play(hash.ToString());
        public void CrossFadeInFixedTime(string s, float d, int layer = -1, float t = 0f) => Play(s);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { stateName = state, started = stateStart };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo { stateName = "" };
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => new AnimatorClipInfo[0];
        public bool IsInTransition(int layer) => false;
        public void SetLayerWeight(int layer, float w) => layerWeights[layer] = w;
        public float GetLayerWeight(int layer) => layerWeights.TryGetValue(layer, out var w) ? w : (layer == 0 ? 1f : 0f);
        public int GetLayerIndex(string name) => 0;
        public Transform GetBoneTransform(HumanBodyBones b) => null;
        public void SetIKPosition(AvatarIKGoal g, Vector3 p) { }
        public void SetIKRotation(AvatarIKGoal g, Quaternion r) { }
        public void SetIKPositionWeight(AvatarIKGoal g, float w) { }
        public void SetIKRotationWeight(AvatarIKGoal g, float w) { }
        public Vector3 GetIKPosition(AvatarIKGoal g) => transform.position;
        public Quaternion GetIKRotation(AvatarIKGoal g) => transform.rotation;
        public void SetIKHintPosition(AvatarIKHint h, Vector3 p) { }
        public void SetIKHintPositionWeight(AvatarIKHint h, float w) { }
        public void SetLookAtPosition(Vector3 p) { }
        public void SetBoneLocalRotation(HumanBodyBones b, Quaternion r) { }
        public void SetLookAtWeight(float w, float body = 0f, float head = 1f, float eyes = 0f, float clamp = 0.5f) { }
        public void MatchTarget(Vector3 p, Quaternion r, AvatarTarget t, MatchTargetWeightMask m, float start, float end = 1f) { }
        public void Rebind() { floats.Clear(); ints.Clear(); bools.Clear(); triggers.Clear(); state = "Idle"; }
        /// <summary>
        /// Does nothing in this stub, while Unity's Animator.Update evaluates the Animator by that
        /// time step.
        /// </summary>
        public void Update(float dt) { }
    }
    public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }
    public struct MatchTargetWeightMask { public MatchTargetWeightMask(Vector3 p, float r) { } }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public class AnimationState { public string name; public float speed = 1f, time, normalizedTime, length = 1f, weight; public WrapMode wrapMode; public AnimationClip clip; }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        float playStart;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => playing != null && Time.time - playStart < (this[playing]?.length ?? 1f);
        /// <summary>
        /// Any unknown name makes and returns a new state here, where Unity's indexer gives null
        /// for a clip the Animation lacks.
        /// </summary>
        public AnimationState this[string name] { get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name }; return s; } }
        public bool Play() { playing = clip != null ? clip.name : "default"; playStart = Time.time; return true; }
        public bool Play(string name) { playing = name; playStart = Time.time; return true; }
        public bool Play(PlayMode mode) => Play();
        public bool Play(string name, PlayMode mode) => Play(name);
        public void CrossFade(string name, float fade = 0.3f) => Play(name);
        /// <summary>
        /// Starts the clip at once rather than after the current one ends, as Unity's PlayQueued
        /// does.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
        public void Stop() { playing = null; }
        public void Stop(string name) { if (playing == name) playing = null; }
        public bool IsPlaying(string name) => playing == name && isPlaying;
        public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
        public void Rewind() { playStart = Time.time; }
        public void Sample() { }
        public int GetClipCount() => states.Count;
        public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
        /// <summary>The clip last played — for the start's `show` and tests.</summary>
        public string Playing => playing;
    }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
}
