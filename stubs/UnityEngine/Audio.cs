// Stand-in for the game engine's sound, light and effects: nothing is heard or drawn; a sound
// source keeps what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class LineRenderer : Behaviour
    {
        public void SetPosition(int index, Vector3 position) { }
    }

    public class Light : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>Host: the snapshot the mixer is in now.</summary>
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        /// <summary>Host: exposes a parameter with its start value.</summary>
        public void Expose(string name, float value) { exposed[name] = value; }

        public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }
    }

    public class AudioMixerSnapshot : Object
    {
        readonly AudioMixer mixer;
        public AudioMixerSnapshot(AudioMixer mixer, string name) { this.mixer = mixer; this.name = name; }
        public void TransitionTo(float timeToReach) { mixer.currentSnapshot = this; }
    }
}
