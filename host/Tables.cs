using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Small helpers the scene and prefab tables are written with.</summary>
    public static class Tables
    {
        /// <summary>A new object, under parent if given; UI objects get a RectTransform.</summary>
        public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, bool ui = false)
        {
            var go = ui || parent?.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (tag != null) go.tag = tag;
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> init) where T : Component
        {
            T c = go.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        /// <summary>A prefab: built aside from the scene, with the blank placeholders filled in.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build, bool ui = true)
        {
            GameObject go = Obj(name, ui: ui);
            build(go);
            Blank.Fill(go);
            return Engine.AsAsset(go);
        }

        /// <summary>A button wired, as in the inspector, to a method of target (with a fixed argument if given).</summary>
        public static Button Button(GameObject parent, string name, UnityEngine.Object target, string method, object arg = null)
        {
            Button b = Obj(name, parent, ui: true).Add<Button>(null);
            b.targetGraphic = b.gameObject.AddComponent<Image>();
            if (target != null) b.onClick.AddPersistentListener(target, method, arg);
            return b;
        }

        /// <summary>Sets a serialized field by name, private ones too, as the inspector does.</summary>
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);

        public static Text Label(GameObject parent, string name, string text = "") => Obj(name, parent, ui: true).Add<Text>(t => t.text = text);
    }
}
