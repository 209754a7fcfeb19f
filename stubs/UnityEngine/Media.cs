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
        public int samples => (int)(length * frequency);
        public int frequency = 44100;
        public int channels = 2;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public bool loop, mute, playOnAwake = true;
        public int priority = 128;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        public float time { get => isPlaying ? Time.time - startedAt : 0f; set => startedAt = Time.time - value; }
        /// <summary>Playing from Play until Stop, or until a clip that does not loop has run its length.</summary>
        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length * (pitch > 0 ? 1f / pitch : 1f));
        public void Play() { playing = true; startedAt = Time.time; }
        public void PlayDelayed(float delay) => Play();
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() => playing = true;
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { }
        void Awake() { if (playOnAwake && clip != null) Play(); }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum KeyCode { None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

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
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetButton(string name) => false;
        public static bool GetButtonDown(string name) => false;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static Touch[] touches => new Touch[0];
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => held.Any(GetKeyDown);
        public static bool multiTouchEnabled { get; set; }
        internal static void Reset() { held.Clear(); pressedAt.Clear(); axes.Clear(); }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public enum PlayMode { StopSameLayer, StopAll }
    public class AnimationState
    {
        public string name;
        public int layer;
        public float speed = 1f, weight, time, length = 1f;
        public WrapMode wrapMode;
        public bool enabled;
        public AnimationClip clip;
        public void AddMixingTransform(Transform mix, bool recursive = true) { }
    }
    /// <summary>The legacy Animation component: which clip plays; the clip itself does nothing.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationClip[] clips = new AnimationClip[0];
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;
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
        public bool isPlaying => playing != null;
        public bool IsPlaying(string name) => playing == name;
        public string CurrentClip => playing;
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name) { if (this[name] == null) return false; playing = name; return true; }
        public void CrossFade(string name, float fadeLength = 0.3f) { if (this[name] != null) playing = name; else Debug.LogWarning($"The animation state {name} could not be played because it couldn't be found!"); }
        public void Stop() => playing = null;
        public void AddClip(AnimationClip c, string name) { c.name = name; clips = clips.Concat(new[] { c }).ToArray(); }
        public System.Collections.IEnumerator GetEnumerator() => clips.Select(c => this[c.name]).GetEnumerator();
    }

    /// <summary>Plays from the start if playOnAwake (the engine starts it), until Stop; emits nothing.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] bool? playing;
        public bool playOnAwake = true;
        public bool isPlaying => playing ?? playOnAwake;
        public bool isStopped => !isPlaying;
        public bool IsAlive(bool withChildren = true) => isPlaying;
        public void Play(bool withChildren = true) => playing = true;
        public void Stop(bool withChildren = true) => playing = false;
        public void Pause(bool withChildren = true) => playing = false;
        public void Clear(bool withChildren = true) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
    }

    /// <summary>JsonUtility: the public and [SerializeField] fields of a plain object, as JSON.</summary>
    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => obj == null ? "" : System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static string ToJson(object obj, bool pretty) => ToJson(obj);
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
        public static object FromJson(string json, Type type) => System.Text.Json.JsonSerializer.Deserialize(json, type, options);
        public static void FromJsonOverwrite(string json, object target)
        {
            object fresh = FromJson(json, target.GetType());
            foreach (var f in target.GetType().GetFields()) f.SetValue(target, f.GetValue(fresh));
        }
    }
}
