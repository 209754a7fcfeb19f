using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The blank placeholder for missing art and wiring: where a table leaves a serialized reference
    /// field of an engine or plug-in type unset, the field gets a blank child object carrying that
    /// component (or a blank GameObject, Sprite, AudioClip, Material ...); a null array or list gets
    /// none, and the null entries of one the table sized get blanks. A null string is empty, as
    /// Unity's serializer leaves it.
    /// </summary>
    public static class Blank
    {
        static readonly Assembly Game = typeof(PrefabsContainer).Assembly;
        static readonly HashSet<(Type, string)> leftEmpty = new HashSet<(Type, string)>();

        /// <summary>A field the tables leave empty on purpose, as the inspector can: the game's code fills it.</summary>
        public static void LeaveEmpty(Type declaring, string field) => leftEmpty.Add((declaring, field));

        public static void Fill(GameObject root)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true).ToList())
                foreach (Component c in t.gameObject.GetComponents<Component>().Where(c => c.GetType().Assembly == Game))
                    FillFields(c, t.gameObject);
        }

        static void FillFields(object target, GameObject owner)
        {
            for (Type type = target.GetType(); type != null && type.Assembly == Game; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.GetCustomAttribute<HideInInspector>() != null || leftEmpty.Contains((type, f.Name))) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(target);
                    Type ft = f.FieldType;
                    if (ft.IsArray && Fillable(ft.GetElementType()))
                    {
                        var arr = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
                        for (int i = 0; i < arr.Length; i++)
                            if ((arr.GetValue(i) as UnityEngine.Object) == null) arr.SetValue(Make(ft.GetElementType(), $"{f.Name}[{i}]", owner), i);
                        f.SetValue(target, arr);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]))
                    {
                        var list = (IList)v ?? (IList)Activator.CreateInstance(ft);
                        for (int i = 0; i < list.Count; i++)
                            if ((list[i] as UnityEngine.Object) == null) list[i] = Make(ft.GetGenericArguments()[0], $"{f.Name}[{i}]", owner);
                        f.SetValue(target, list);
                    }
                    else if (ft == typeof(string) && v == null)
                        f.SetValue(target, "");
                    else if (Fillable(ft) && (v as UnityEngine.Object) == null)
                        f.SetValue(target, Make(ft, f.Name, owner));
                    else if (ft.IsClass && ft.Assembly == Game && ft.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && v != null)
                        FillFields(v, owner);
                }
        }

        // Engine and plug-in types only: the game's own scripts are placed by the tables.
        static bool Fillable(Type t) => typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Assembly != Game && !t.IsAbstract
            && t != typeof(UnityEngine.Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject);

        static UnityEngine.Object Make(Type t, string name, GameObject owner)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                bool ui = owner.transform is RectTransform || t.Namespace == "UnityEngine.UI" || t.Namespace == "TMPro" || t == typeof(RectTransform);
                var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return go;
                return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.GetComponent(t) ?? go.AddComponent(t);
            }
            var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }
}
