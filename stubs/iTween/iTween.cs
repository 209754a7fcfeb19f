// Stand-in for the iTween plug-in (global class iTween): a tween jumps at once to its end value,
// then calls its "onupdate" method (with the end value) and, unless it loops, its "oncomplete"
// method by name, SendMessage-style, on the "...target" object or the tweened one. Hash keys are
// matched whatever their case; time, delay and easing are not waited out, but a looping RotateBy
// keeps turning.
using System;
using System.Collections;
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

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.transform.position = Vector(args, "position", target.transform.position);
        Finish(target, args, null);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.transform.localScale = Vector(args, "scale", target.transform.localScale);
        Finish(target, args, null);
    }

    /// <summary>Scales from the given scale back to the current one, so it ends where it began.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args) => Finish(target, args, null);

    public static void RotateTo(GameObject target, Hashtable args)
    {
        target.transform.eulerAngles = Vector(args, "rotation", target.transform.eulerAngles);
        Finish(target, args, null);
    }

    /// <summary>
    /// Turns by the amount (or x, y, z) given in full turns, in local space; a looping one keeps
    /// turning that much every "time" seconds (1 if not given), as a tween on the object.
    /// </summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 turns = Vector(args, "amount", Vector3.zero);
        if (Loops(args)) { target.AddComponent<iTween>().degreesPerSecond = turns * 360f / Convert.ToSingle(args["time"] ?? 1f); return; }
        target.transform.Rotate(turns * 360f);
        Finish(target, args, null);
    }

    [NonSerialized] Vector3 degreesPerSecond;
    void Update() => transform.Rotate(degreesPerSecond * Time.deltaTime);
    static bool Loops(Hashtable args) => args["looptype"] != null && args["looptype"].ToString() != "none";

    /// <summary>Runs from "from" to "to": onupdate gets the "to" value.</summary>
    public static void ValueTo(GameObject target, Hashtable args) => Finish(target, args, args["to"]);

    /// <summary>Sets the alpha of the colours of the object's UI graphics and renderers' materials.</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        float alpha = Convert.ToSingle(args["alpha"] ?? args["amount"]);
        foreach (Graphic g in target.GetComponentsInChildren<Graphic>(true)) g.color = WithAlpha(g.color, alpha);
        foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true))
            foreach (Material m in r.materials) if (m != null) m.color = WithAlpha(m.color, alpha);
        Finish(target, args, null);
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

    static void Finish(GameObject target, Hashtable args, object value)
    {
        Call(target, args, "onupdate", value ?? args["onupdateparams"]);
        if (!Loops(args)) Call(target, args, "oncomplete", args["oncompleteparams"]);
    }

    static void Call(GameObject target, Hashtable args, string key, object value)
    {
        if (!(args[key] is string method)) return;
        GameObject receiver = args[key + "target"] as GameObject ?? target;
        receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
