using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The typed commands, one a line: tap, type, axis, touch, key, frames, show, prefs, quit. Every
    /// Debug line and every command's result is printed.
    /// </summary>
    public static class Commands
    {
        public static void Run(string line)
        {
            List<string> a = Split(line);
            try
            {
                switch (a[0])
                {
                    case "tap": Say(Tap(a[1], a[2], a.Count > 3 ? a[3] : null)); break;
                    case "type": Say(Type(a[1], a[2])); break;
                    case "axis":
                        Input.SetAxis("Horizontal", float.Parse(a[1], CultureInfo.InvariantCulture));
                        Input.SetAxis("Vertical", float.Parse(a[2], CultureInfo.InvariantCulture));
                        Say($"axis {a[1]} {a[2]}");
                        break;
                    case "touch": Say(Touch(a[1], a[2])); break;
                    case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), a[2] == "down"); Say($"key {a[1]} {a[2]}"); break;
                    case "frames": Engine.Step(int.Parse(a[1])); Say($"frame {Engine.Frame}, time {Time.time:F2} s"); break;
                    case "show": Say(Show()); break;
                    case "prefs": Say(string.Join("\n", PlayerPrefsView())); break;
                    case "quit": Application.Quit(); break;
                    default: Say("unknown command: " + a[0]); break;
                }
            }
            catch (ArgumentOutOfRangeException) { Say("missing argument: " + line); }
        }

        static void Say(string s) => Engine.Out.WriteLine(s);

        static List<string> Split(string line)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; continue; }
                if (c == ' ' && !quoted) { if (sb.Length > 0) { parts.Add(sb.ToString()); sb.Clear(); } continue; }
                sb.Append(c);
            }
            if (sb.Length > 0) parts.Add(sb.ToString());
            return parts;
        }

        static IEnumerable<GameObject> Named(string name) =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"));

        /// <summary>What a Button wired to that method does: calls it on the named object's script.</summary>
        public static string Tap(string objectName, string method, string arg = null)
        {
            foreach (GameObject go in Named(objectName))
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    bool number = double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                    MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                        .Where(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
                        .OrderBy(x => x.GetParameters().Length == 1 && (x.GetParameters()[0].ParameterType == typeof(string)) == number ? 1 : 0)
                        .FirstOrDefault();
                    if (m == null) continue;
                    object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                    try { m.Invoke(mb, args); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    return $"tapped {objectName}.{method}";
                }
            return $"no active object {objectName} with a method {method}";
        }

        static object Convert(string s, System.Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(bool)) return bool.Parse(s);
            // A component argument (a ZUI Menu to open ...) is named by its object, shown or hidden.
            if (typeof(Component).IsAssignableFrom(t)) return Engine.LiveObjects().Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null && c.name == s);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        /// <summary>Types text into the named input field and submits it.</summary>
        public static string Type(string objectName, string text)
        {
            InputField field = Named(objectName).Select(g => g.GetComponent<InputField>()).FirstOrDefault(f => f != null);
            if (field == null) return $"no input field {objectName}";
            field.Submit(text);
            return $"typed \"{text}\" into {objectName}";
        }

        /// <summary>A trigger entered: the first object's scripts get OnTriggerEnter with the other's collider.</summary>
        public static string Touch(string objectName, string otherName)
        {
            GameObject go = Named(objectName).FirstOrDefault(), other = Named(otherName).FirstOrDefault();
            if (go == null || other == null) return $"no active object {(go == null ? objectName : otherName)}";
            Collider c = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
            go.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
            return $"{otherName} entered {objectName}";
        }

        /// <summary>The live objects, indented under their parents, with the texts they show.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            void Walk(Transform t, int depth)
            {
                if (!t.gameObject.activeInHierarchy) return;
                string text = string.Join(" | ", new[] {
                    t.GetComponent<Text>()?.text, t.GetComponent<TMPro.TMP_Text>()?.text, t.GetComponent<InputField>()?.text }.Where(s => !string.IsNullOrEmpty(s)));
                sb.Append(' ', depth * 2).Append(t.name).Append(t.tag != "Untagged" ? $" [{t.tag}]" : "")
                  .Append(text.Length > 0 ? $" \"{text}\"" : "").Append('\n');
                foreach (Transform c in t) Walk(c, depth + 1);
            }
            foreach (GameObject root in Engine.LiveObjects().Where(g => g.transform.parent == null)) Walk(root.transform, 0);
            return sb.ToString().TrimEnd();
        }

        public static IEnumerable<string> PlayerPrefsView() => PlayerPrefs.Entries().Select(kv => $"{kv.Key} = {kv.Value}");
    }
}
