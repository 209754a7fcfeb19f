using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MalbersAnimations.Selector;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The typed commands, one a line: tap, swipe, type, axis, touch, key, frames, show, prefs, quit. Every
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
                    case "tap": Say(Tap(a[1])); break;
                    case "swipe": Say(Swipe(a[1], a[2])); break;
                    case "type": Say(Type(a[1], a[2])); break;
                    case "axis": Say(Axis(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture))); break;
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
            bool quoted = false, started = false; // a quoted "" is an argument too: the empty text
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; started = true; continue; }
                if (c == ' ' && !quoted) { if (sb.Length > 0 || started) { parts.Add(sb.ToString()); sb.Clear(); started = false; } continue; }
                sb.Append(c);
            }
            if (sb.Length > 0 || started) parts.Add(sb.ToString());
            return parts;
        }

        /// <summary>
        /// A player's press: the named live, active Button (a name, or the last parts of its path as
        /// show prints them, e.g. PauseMenu/OkButton) runs its onClick if it is interactable and its
        /// canvas is enabled; of buttons on one path, the newest.
        /// </summary>
        public static string Tap(string path)
        {
            List<Button> found = At(path).Select(g => g.GetComponent<Button>()).Where(b => b != null && b.enabled && Drawn(b.gameObject)).ToList();
            if (found.Count == 0) return $"no active button {path}";
            // Screens left live under newer ones: the newest is drawn on top and takes the touch.
            if (found.Select(b => PathOf(b.transform)).Distinct().Count() == 1) found = found.GetRange(found.Count - 1, 1);
            if (found.Count > 1) return $"{found.Count} buttons {path}: name one by its path ({string.Join(", ", found.Select(b => PathOf(b.transform)))})";
            if (!found[0].interactable) return $"{path} is not interactable";
            found[0].Press();
            return $"pressed {path}";
        }

        /// <summary>Shown: active, and its nearest Canvas enabled (a disabled Canvas draws nothing and takes no touch).</summary>
        static bool Drawn(GameObject g) => g != null && g.activeInHierarchy && g.GetComponentInParent<Canvas>()?.enabled != false;

        /// <summary>
        /// Holds the on-screen joystick at h, v, only while the game shows it; a hidden one gives no
        /// input, and the finger lifts when it hides.
        /// </summary>
        public static string Axis(float h, float v)
        {
            GameObject joystick = HUDMenu.Share?.joystick;
            bool shown = Drawn(joystick);
            if (shown && joystick.GetComponent<Finger>() == null) joystick.AddComponent<Finger>();
            Finger.Hold(shown ? h : 0, shown ? v : 0);
            return shown ? FormattableString.Invariant($"axis {h} {v}") : "the joystick is hidden";
        }

        /// <summary>The player's finger on the joystick: it lifts (the axes read 0) once the joystick is hidden or its canvas is off.</summary>
        class Finger : MonoBehaviour
        {
            public static void Hold(float h, float v) { Input.SetAxis("Horizontal", h); Input.SetAxis("Vertical", v); }
            void Update() { if (!Drawn(gameObject)) Hold(0, 0); }
            void OnDisable() => Hold(0, 0);
        }

        /// <summary>A swipe on the carousel: the selector's focus moves to the next or previous item.</summary>
        public static string Swipe(string path, string direction)
        {
            SelectorController selector = At(path).Select(g => g.GetComponent<SelectorController>()).FirstOrDefault(c => c != null);
            if (selector == null) return $"no active selector {path}";
            selector.Swipe(direction == "prev" ? -1 : 1);
            return $"focused {selector.Items[selector.FocusedItemIndex].name}";
        }

        static IEnumerable<GameObject> At(string path)
        {
            string[] parts = path.Split('/');
            bool Ends(Transform t)
            {
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || (t.name != parts[i] && t.name != parts[i] + "(Clone)")) return false;
                return true;
            }
            return Engine.LiveObjects().Where(g => g.activeInHierarchy && Ends(g.transform));
        }

        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        /// <summary>Types text into the named input field and submits it.</summary>
        public static string Type(string objectName, string text)
        {
            InputField field = At(objectName).Select(g => g.GetComponent<InputField>()).FirstOrDefault(f => f != null);
            if (field == null) return $"no input field {objectName}";
            field.Submit(text);
            return $"typed \"{text}\" into {objectName}";
        }

        /// <summary>A trigger entered: the first object's scripts get OnTriggerEnter with the other's collider.</summary>
        public static string Touch(string objectName, string otherName)
        {
            GameObject go = At(objectName).FirstOrDefault(), other = At(otherName).FirstOrDefault();
            if (go == null || other == null) return $"no active object {(go == null ? objectName : otherName)}";
            // A collider that is off enters no trigger.
            static bool Off(GameObject g) => g.GetComponents<Collider>().Length > 0 && g.GetComponents<Collider>().All(c => !c.enabled);
            if (Off(go) || Off(other)) return $"the collider of {(Off(go) ? objectName : otherName)} is off: no trigger";
            Collider c = other.GetComponents<Collider>().FirstOrDefault(x => x.enabled) ?? other.AddComponent<BoxCollider>();
            go.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
            return $"{otherName} entered {objectName}";
        }

        /// <summary>The live objects, indented under their parents, with the texts they show and where the fighters stand.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            void Walk(Transform t, int depth)
            {
                if (!t.gameObject.activeInHierarchy) return;
                string text = string.Join(" | ", new[] {
                    t.GetComponent<Text>()?.text, t.GetComponent<TMPro.TMP_Text>()?.text, t.GetComponent<InputField>()?.text }.Where(s => !string.IsNullOrEmpty(s)));
                sb.Append(' ', depth * 2).Append(t.name).Append(t.tag != "Untagged" ? $" [{t.tag}]" : "")
                  .Append(text.Length > 0 ? $" \"{text}\"" : "").Append(t.GetComponent<CharacterController>() != null && t.GetComponent<Animator>() != null ? $" at {t.position}" : "").Append('\n');
                foreach (Transform c in t) Walk(c, depth + 1);
            }
            foreach (GameObject root in Engine.LiveObjects().Where(g => g.transform.parent == null)) Walk(root.transform, 0);
            return sb.ToString().TrimEnd();
        }

        public static IEnumerable<string> PlayerPrefsView() => PlayerPrefs.Entries().Select(kv => $"{kv.Key} = {kv.Value}");
    }
}
