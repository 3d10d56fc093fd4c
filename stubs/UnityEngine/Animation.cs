// Stand-in for the Unity engine's Animator and legacy Animation: named states whose clips, registered by the host, last a time and send their animation events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClipInfo
    {
        public float length;
        public string next;
        internal readonly List<(float time, string method, object arg)> events = new List<(float, string, object)>();

        /// <summary>An animation event: the clip calls method on its object at time.</summary>
        public AnimationClipInfo AddEvent(float time, string method, object arg = null)
        {
            events.Add((time, method, arg));
            return this;
        }

        /// <summary>An animated position: at time the clip puts the object at path under the animated one ("" for itself) at localPosition.</summary>
        public AnimationClipInfo AddMove(float time, string path, Vector3 localPosition)
        {
            events.Add((time, null, (path, localPosition)));
            return this;
        }
    }

    public abstract class ClipPlayer : Behaviour, ITicking
    {
        public Dictionary<string, AnimationClipInfo> clips = new Dictionary<string, AnimationClipInfo>();
        public string state = "";
        [System.NonSerialized] float stateTime;
        [System.NonSerialized] int fired;

        /// <summary>The host registers the clip of a state (or trigger): its length, the state that follows, its events.</summary>
        public AnimationClipInfo AddClip(string name, float length, string next = null)
        {
            return clips[name] = new AnimationClipInfo { length = length, next = next };
        }

        protected void Enter(string name, float normalizedTime = 0f)
        {
            state = name;
            fired = 0;
            stateTime = clips.TryGetValue(name, out AnimationClipInfo clip) ? clip.length * normalizedTime : 0f;
        }

        void ITicking.Tick()
        {
            if (!clips.TryGetValue(state, out AnimationClipInfo clip)) return;
            stateTime += Time.deltaTime;
            string current = state;
            while (fired < clip.events.Count && clip.events[fired].time <= stateTime && state == current)
            {
                var e = clip.events[fired++];
                if (e.method == null) { var (path, p) = ((string, Vector3))e.arg; (path == "" ? transform : transform.Find(path)).localPosition = p; }
                else if (e.arg == null) gameObject.SendMessage(e.method); else gameObject.SendMessage(e.method, e.arg);
            }
            if (state == current && stateTime >= clip.length && clip.next != null) Enter(clip.next);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string stateName) { return name == stateName; }
    }

    public class Animator : ClipPlayer
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { Enter(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, normalizedTime); }
        public void SetTrigger(string name) { Enter(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { name = state }; }
    }

    public class Animation : ClipPlayer
    {
        public string clip = "";
        public bool Play() { Enter(clip); return true; }
    }
}
