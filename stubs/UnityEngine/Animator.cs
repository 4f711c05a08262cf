// Stand-in for the game engine's animator: clips with timed events that call methods by name, a
// default clip that plays each time its object becomes active, triggers and bools.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<(string trigger, AnimationClip clip)> clips = new List<(string, AnimationClip)>();
        AnimationClip playing;
        float clipTime;

        /// <summary>Host: a clip that starts on the trigger, or each time the object becomes active when trigger is null.</summary>
        public void AddClip(AnimationClip clip, string trigger = null) { clips.Add((trigger, clip)); }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        public void SetTrigger(string name)
        {
            AnimationClip clip = clips.FirstOrDefault(c => c.trigger == name).clip;
            if (clip != null && clip != playing) Play(clip);
        }

        void Play(AnimationClip clip) { playing = clip; clipTime = 0; }
        internal void Restart() { AnimationClip clip = clips.FirstOrDefault(c => c.trigger == null).clip; if (clip != null) Play(clip); }
        internal void Stop() { playing = null; }

        /// <summary>Moves the playing clip on and sends each event it passes to the object's components.</summary>
        internal void Advance(float deltaTime)
        {
            if (playing == null || !enabled) return;
            AnimationClip clip = playing;
            float from = clipTime;
            clipTime += deltaTime;
            foreach (AnimationEvent e in clip.events.ToArray())
                if (e.time > from && e.time <= clipTime && playing == clip)
                    EngineHost.Send(gameObject, e.functionName);
            if (playing == clip && clipTime >= clip.length) playing = null;
        }
    }
}
