// Stand-ins for UnityEngine's audio, input, legacy Animation and particles: components that keep
// their state (clip, isPlaying, volume, mute); no sound is heard and nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        /// <summary>Playing from Play until Stop, or until a clip that does not loop has run its length.</summary>
        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length * (pitch > 0 ? 1f / pitch : 1f));
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
        void Awake() { if (playOnAwake && clip != null) Play(); }
    }

    public enum KeyCode { Escape = 27, Space = 32, A = 97, C, D, M, S, T, X, Z }

    /// <summary>Input: keys held and axes come from the host's typed commands; there is no touch screen.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> pressedAt = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Holds a key down (from the next frame) or releases it.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressedAt[key] = Engine.Frame + 1;
            if (!down) held.Remove(key);
        }
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && pressedAt.TryGetValue(key, out int f) && f == Engine.Frame;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        internal static void Reset() { held.Clear(); pressedAt.Clear(); axes.Clear(); }
    }

    public enum WrapMode { Loop = 2, Default = 0 }
    public class AnimationState
    {
        public string name;
        public int layer;
        public float time, length = 1f;
        public WrapMode wrapMode;
        public AnimationClip clip;
        public void AddMixingTransform(Transform mix, bool recursive = true) { }
    }
    /// <summary>The legacy Animation component: its clips' states (time, speed ...); no clip plays.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public AnimationClip[] clips = new AnimationClip[0];
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s))
                {
                    AnimationClip c = clips.FirstOrDefault(x => x != null && x.name == name) ?? (clip != null && clip.name == name ? clip : null);
                    if (c == null) return null;
                    states[name] = s = new AnimationState { name = name, clip = c, length = c.length };
                }
                return s;
            }
        }
        public void CrossFade(string name, float fadeLength = 0.3f) { if (this[name] == null) Debug.LogWarning($"The animation state {name} could not be played because it couldn't be found!"); }
        public void Stop() { }
        public System.Collections.IEnumerator GetEnumerator() => clips.Select(c => this[c.name]).GetEnumerator();
    }

    /// <summary>Plays from the start if playOnAwake (the engine starts it), until Stop; emits nothing.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] bool? playing;
        public bool playOnAwake = true;
        public bool isPlaying => playing ?? playOnAwake;
        public void Play(bool withChildren = true) => playing = true;
        public void Stop(bool withChildren = true) => playing = false;
    }

    /// <summary>JsonUtility: the public and [SerializeField] fields of a plain object, as JSON.</summary>
    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => obj == null ? "" : System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
    }
}
