// Stand-ins for Unity's services and the namespaces the scripts import: Analytics records the
// events it is given and prints them; VideoPlayer is prepared at once and keeps its state; the
// Timeline's PlayableDirector keeps whether it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }
    public static class Analytics
    {
        /// <summary>Every event sent, in order: its name and parameters.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> Events = new List<(string, IDictionary<string, object>)>();
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, new Dictionary<string, object>());
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add((customEventName, eventData));
            Debug.Log($"[analytics] {customEventName} {string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(kv => kv.Key + "=" + kv.Value))}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoSource { VideoClip, Url }
    public class VideoClip : Object { public double length = 3; }
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public VideoClip clip;
        public string url;
        public VideoSource source;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;
        public bool isLooping, playOnAwake = true;
        [NonSerialized] bool prepared, playing;
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public bool isPrepared => prepared;
        public bool isPlaying => playing;
        public Texture texture => prepared ? targetTexture ?? (Texture)new Texture2D(1920, 1080) : null;
        public void Prepare() { prepared = true; prepareCompleted?.Invoke(this); }
        public void Play() { if (!prepared) Prepare(); playing = true; }
        public void Pause() => playing = false;
        public void Stop() { playing = false; prepared = false; }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableAsset : Object { }
    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public double duration = 1, time;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() { playing = true; time = 0; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }
}

namespace UnityEngine.Animations
{
    /// <summary>Imported by EntranceMover; nothing of it is called.</summary>
    public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}

namespace UnityEngine.Networking
{
    /// <summary>Imported by three scripts; nothing of it is called and there is no network.</summary>
    public class UnityWebRequest { }
}
