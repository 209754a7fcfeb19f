// Stand-in for the iTween plug-in (global class iTween): each tween is an iTween component on the
// tweened object that waits out its "delay", then runs linearly over its "time" (1 s if not
// given; unscaled time where "ignoretimescale" is set) from the values it finds when it begins;
// no easing. ValueTo calls its "onupdate" method every frame with the value between "from" and
// "to"; at the end a tween calls "oncomplete", unless it loops (then it starts over), by name,
// SendMessage-style, on the "...target" object or the tweened one, and removes itself. A tween
// with time 0 ends in the call that starts it. A move, scale, rotate or fade tween that begins
// stops the ones of its kind already running on the object. Hash keys are matched whatever their
// case.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }
    public enum LoopType { loop }

    /// <summary>Pairs of key and value; keys are kept in lower case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Vectors(target, args, "move",
        () => target.transform.position, v => target.transform.position = v, from => Vector(args, "position", from));

    public static void ScaleTo(GameObject target, Hashtable args) => Vectors(target, args, "scale",
        () => target.transform.localScale, v => target.transform.localScale = v, from => Vector(args, "scale", from));

    /// <summary>Sets the given scale at once and scales from it back to the current one.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.localScale;
        target.transform.localScale = Vector(args, "scale", end);
        Vectors(target, args, "scale", () => target.transform.localScale, v => target.transform.localScale = v, _ => end);
    }

    public static void RotateTo(GameObject target, Hashtable args) => Vectors(target, args, "rotate",
        () => target.transform.eulerAngles, v => target.transform.eulerAngles = v, from => Vector(args, "rotation", from));

    /// <summary>Turns by the amount (or x, y, z) given in full turns, in local space.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => Vectors(target, args, "rotate",
        () => target.transform.localEulerAngles, v => target.transform.localEulerAngles = v, from => from + Vector(args, "amount", Vector3.zero) * 360f);

    /// <summary>Runs from "from" to "to", giving onupdate the value each frame; it stops no other tween.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
        Run(target, args, null, () => p => Call(target, args, "onupdate", Mathf.Lerp(from, to, p)));
    }

    /// <summary>Fades the alpha of the colours of the object's UI graphics and renderers' materials.</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        float alpha = Convert.ToSingle(args["alpha"] ?? args["amount"]);
        Run(target, args, "fade", () =>
        {
            var steps = new List<Action<float>>();
            foreach (Graphic g in target.GetComponentsInChildren<Graphic>(true))
            {
                float a = g.color.a;
                steps.Add(p => g.color = WithAlpha(g.color, Mathf.Lerp(a, alpha, p)));
            }
            foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true))
                foreach (Material m in r.materials)
                {
                    if (m == null) continue;
                    float a = m.color.a;
                    steps.Add(p => m.color = WithAlpha(m.color, Mathf.Lerp(a, alpha, p)));
                }
            return p => steps.ForEach(step => step(p));
        });
    }

    static Color WithAlpha(Color c, float a) => new Color(c.r, c.g, c.b, a);

    /// <summary>The Vector3 under key, else current with any "x", "y", "z" given put in.</summary>
    static Vector3 Vector(Hashtable args, string key, Vector3 current)
    {
        if (args[key] is Vector3 v) return v;
        if (args["x"] != null) current.x = Convert.ToSingle(args["x"]);
        if (args["y"] != null) current.y = Convert.ToSingle(args["y"]);
        if (args["z"] != null) current.z = Convert.ToSingle(args["z"]);
        return current;
    }

    /// <summary>A tween of a vector from its value when it begins to the end worked out from that value.</summary>
    static void Vectors(GameObject target, Hashtable args, string kind, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) =>
        Run(target, args, kind, () =>
        {
            Vector3 from = get(), to = end(from);
            return p => set(Vector3.Lerp(from, to, p));
        });

    [NonSerialized] Hashtable args;
    [NonSerialized] string kind;
    [NonSerialized] Func<Action<float>> begin;
    [NonSerialized] Action<float> apply;
    [NonSerialized] float start, time;

    float Clock => args["ignoretimescale"] is true ? Time.realtimeSinceStartup : Time.time;
    bool Loops => args["looptype"] != null && args["looptype"].ToString() != "none";

    /// <summary>Adds the tween to the object; begin, called once the delay is over, gives what sets the progress (0 to 1).</summary>
    static void Run(GameObject target, Hashtable args, string kind, Func<Action<float>> begin)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.kind = kind;
        tween.begin = begin;
        tween.start = tween.Clock + Convert.ToSingle(args["delay"] ?? 0f);
        tween.time = Convert.ToSingle(args["time"] ?? 1f);
        tween.Update();
    }

    void Update()
    {
        if (Clock < start) return;
        if (apply == null)
        {
            if (kind != null)
                foreach (iTween other in GetComponents<iTween>())
                    if (other != this && other.kind == kind && other.enabled) other.Stop();
            apply = begin();
        }
        float progress = time > 0 ? (Clock - start) / time : 1f;
        if (Loops) { apply(progress % 1f); return; }
        apply(progress);
        if (progress < 1f) return;
        Stop();
        Call(gameObject, args, "oncomplete", args["oncompleteparams"]);
    }

    void Stop()
    {
        enabled = false;
        Destroy(this);
    }

    static void Call(GameObject target, Hashtable args, string key, object value)
    {
        if (!(args[key] is string method)) return;
        GameObject receiver = args[key + "target"] as GameObject ?? target;
        receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
