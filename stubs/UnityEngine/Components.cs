// Stand-in for the engine's Animator, AudioSource, AudioListener, Material and Sprite: each keeps
// the values the scripts give it; no clip is played or rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>The last state given to CrossFade.</summary>
        public string crossFadeState { get; private set; }

        // A trigger is a bool that stays set until it is reset, as no transition consumes it here.
        public void SetTrigger(string name) { bools[name] = true; }
        public void ResetTrigger(string name) { bools[name] = false; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
        public void CrossFade(string stateName, float normalizedTransitionDuration) { crossFadeState = stateName; }
    }

    public class AudioSource : Behaviour
    {
        float vol = 1;
        public bool isPlaying { get; private set; }
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        static float vol = 1;
        public static float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
    }

    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object { }
}
