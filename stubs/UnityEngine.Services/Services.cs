// Stand-ins for Unity's services and the namespaces the scripts import: Analytics records the
// events it is given and prints them; VideoPlayer is prepared at once; nothing plays the
// Timeline's PlayableDirector.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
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
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public RenderTexture targetTexture;
        [NonSerialized] bool prepared;
        public event EventHandler prepareCompleted;
        public bool isPrepared => prepared;
        public Texture texture => prepared ? targetTexture ?? (Texture)new Texture2D(1920, 1080) : null;
        public void Prepare() { prepared = true; prepareCompleted?.Invoke(this); }
        public void Play() { if (!prepared) Prepare(); }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        /// <summary>Nothing plays a timeline here, so there is nothing to stop.</summary>
        public void Stop() { }
    }
}

namespace UnityEngine.Animations
{
    /// <summary>Imported by EntranceMover; nothing of it is called.</summary>
    public enum Axis { }
}

namespace UnityEngine.Networking
{
    /// <summary>Imported by three scripts; nothing of it is called and there is no network.</summary>
    public class UnityWebRequest { }
}
