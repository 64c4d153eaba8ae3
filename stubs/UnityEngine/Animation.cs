// Stands in for the engine's animation parts: Animator, AnimatorStateInfo, RuntimeAnimatorController, AnimationClip, Animation.
using System.Collections.Generic;

namespace UnityEngine
{
    // A blank clip: a name, a length and a frame rate; it moves nothing.
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;

        public float frameRate { get; set; } = 30f;

        public bool isLooping { get; set; }
    }

    // The controller's clips; a blank controller has none.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + stateName); } }

        public float normalizedTime { get; internal set; }

        public float length { get; internal set; }

        public float speed { get; internal set; }

        public bool loop { get; internal set; }

        public bool IsName(string name)
        {
            return name == stateName || name == "Base Layer." + stateName;
        }
    }

    // Keeps the state it is told to play and its parameters, and counts the state's time as the frames go by.
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> namesByHash = new Dictionary<int, string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string stateName = "";
        float stateTime;
        bool stateEnded;
        // State -> the methods its clip's events call ("A;B", in turn) at the clip's end (the prefab's animation events), on this object.
        internal Dictionary<string, string> stateEndEvents = new Dictionary<string, string>();

        public Animator()
        {
            FrameTicker.Register(this);
        }

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorUpdateMode updateMode { get; set; }

        public AnimatorCullingMode cullingMode { get; set; }

        public static int StringToHash(string name)
        {
            // FNV-1a over the characters: the same name always gives the same number.
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char character in name)
                    hash = (hash ^ character) * 16777619;
                lock (namesByHash)
                    namesByHash[hash] = name;
                return hash;
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName != this.stateName)
                stateTime = 0f;
            this.stateName = stateName;
            stateEnded = false;
            if (!float.IsNegativeInfinity(normalizedTime))
                stateTime = normalizedTime * StateClipLength();
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // Only a hash that StringToHash has already produced in this run maps back to a state
            // name; any other hash is ignored, whereas Unity looks the hash up in the controller.
            string name;
            lock (namesByHash)
                namesByHash.TryGetValue(stateNameHash, out name);
            if (name != null && name.StartsWith("Base Layer."))
                name = name.Substring("Base Layer.".Length);
            if (name != null)
                Play(name, layer, normalizedTime);
        }

        // No blending is drawn, so a cross-fade lands on the new state at once.
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(stateName, layer, normalizedTime);
        }

        public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f)
        {
            Play(stateName, layer);
            stateTime = fixedTime;
        }

        // Advances the current state by the time given, at the animator's speed.
        public void Update(float deltaTime)
        {
            stateTime += deltaTime * speed;
            if (!stateEnded && stateTime >= StateClipLength() && stateEndEvents.TryGetValue(stateName, out string method))
            {
                stateEnded = true;
                foreach (string each in method.Split(';'))
                    gameObject.SendMessage(each, SendMessageOptions.DontRequireReceiver);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = StateClip();
            float length = clip != null ? clip.length : 1f;
            return new AnimatorStateInfo
            {
                stateName = stateName,
                length = length,
                normalizedTime = length > 0f ? stateTime / length : 0f,
                speed = speed,
                loop = clip != null && clip.isLooping,
            };
        }

        AnimationClip StateClip()
        {
            // A state is matched to the clip that has the same name; in Unity a state names its
            // own motion, and that clip's name can differ.
            if (runtimeAnimatorController != null)
                foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name == stateName)
                        return clip;
            return null;
        }

        float StateClipLength()
        {
            AnimationClip clip = StateClip();
            return clip != null ? clip.length : 1f;
        }

        /// <summary>
        /// A trigger stays set here, since nothing consumes it; in Unity, a transition that fires
        /// on a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object value) && value is bool flag && flag; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object value) && value is float number ? number : 0f; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object value) && value is int number ? number : 0; }
    }

    // The old animation component: keeps its clip and whether it plays.
    public class Animation : Behaviour
    {
        string playing;

        public AnimationClip clip { get; set; }

        public bool isPlaying { get { return playing != null; } }

        public bool Play()
        {
            if (clip == null)
                return false;
            playing = clip.name;
            return true;
        }

        public bool Play(string animation)
        {
            // Any name counts as playing here; Unity returns false when the component has no clip
            // of that name.
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) { return playing == name; }

        public void Stop() { playing = null; }
    }
}
