// Stand-in for UnityEngine's state-only components (nothing drawn or heard): Animator, Renderer, SpriteRenderer,
// LineRenderer, ParticleSystem, AudioSource, Canvas, and UnityEngine.Audio's AudioMixer and AudioMixerGroup.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // A list (not a dictionary) so that a cloned Animator gets its own copy of the parameters.
        List<(string name, object value)> m_Parameters = new List<(string, object)>();

        // host: the last trigger set, and "name=value ... last trigger=X" for printing.
        public string LastTrigger { get; private set; }
        public string State
        {
            get
            {
                var parts = m_Parameters.Where(p => p.value is bool).Concat(m_Parameters.Where(p => p.value is float))
                    .Select(p => p.name + "=" + (p.value is float f ? f.ToString(CultureInfo.InvariantCulture) : p.value.ToString()));
                if (LastTrigger != null) parts = parts.Append("last trigger=" + LastTrigger);
                return string.Join(" ", parts);
            }
        }

        object Get(string name) => m_Parameters.FirstOrDefault(p => p.name == name).value;
        void Set(string name, object value)
        {
            int i = m_Parameters.FindIndex(p => p.name == name);
            if (i >= 0) m_Parameters[i] = (name, value); else m_Parameters.Add((name, value));
        }

        public void SetBool(string name, bool value) => Set(name, value);
        public bool GetBool(string name) => Get(name) is bool b && b;
        public void SetFloat(string name, float value) => Set(name, value);
        public float GetFloat(string name) => Get(name) is float f ? f : 0f;
        public void SetTrigger(string name) => LastTrigger = name;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Gradient colorGradient { get; set; }
    }

    public class ParticleSystem : Component
    {
        internal MinMaxGradient m_StartColor = new MinMaxGradient(Color.white, Color.white);

        public ParticleSystem() { }

        public MainModule main => new MainModule { m_System = this };
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;

        public struct MainModule
        {
            internal ParticleSystem m_System;
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        }
    }

    public class AudioSource : Behaviour
    {
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        // Silent while the output mixer's "Volume" is -80 dB or lower.
        public void PlayOneShot(AudioClip clip)
        {
            var mixer = outputAudioMixerGroup != null ? outputAudioMixerGroup.audioMixer : null;
            if (mixer != null && mixer.GetFloat("Volume", out float volume) && volume <= -80) return;
            if (clip != null) Debug.Log("[sound] " + clip.name);
        }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Audio
{
    // An asset the host makes with ScriptableObject.CreateInstance<AudioMixer>() (Unity's derives from Object).
    public class AudioMixer : ScriptableObject
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        AudioMixerGroup m_Master;

        // The mixer's one group, "Master".
        public AudioMixerGroup[] FindMatchingGroups(string subPath) =>
            subPath == "Master" ? new[] { m_Master ??= new AudioMixerGroup { name = "Master", audioMixer = this } } : new AudioMixerGroup[0];

        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }
}
