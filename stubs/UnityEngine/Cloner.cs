// Instantiate as the engine does it: the whole hierarchy is cloned with its components, the
// serialized fields (public or [SerializeField]; every field of the stand-ins' own types) are
// copied, and references to objects inside the cloned hierarchy point at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly StubAssembly = typeof(Object).Assembly;
        static readonly object Skip = new object();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)CopyObject(original, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = Engine.Build(() =>
            {
                GameObject c = CloneStructure(srcGo, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc) CopyFields(sc, pair.Value, map);
                c.name = srcGo.name + "(Clone)";
                if (parent != null)
                {
                    Vector3 pos = c.transform.localPosition; Quaternion rot = c.transform.localRotation;
                    c.transform.SetParent(parent, false);
                    if (worldSpace) { c.transform.position = pos; c.transform.rotation = rot; }
                }
                if (position.HasValue) c.transform.position = position.Value;
                if (rotation.HasValue) c.transform.rotation = rotation.Value;
                return c;
            });
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneStructure(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.m_Active = src.m_Active;
            dst.tag = src.tag;
            dst.layer = src.layer;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = dst;
                dst.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneStructure(child.gameObject, map);
                cc.transform.m_Parent = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool stub = t.Assembly == StubAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!stub && !Serializable(f.FieldType)) continue;
                    object v = CloneValue(f.GetValue(src), map, stub);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            // A nested collection such as a List of Lists or a jagged array passes this check,
            // because each element type is tested again, whereas Unity's serializer does not
            // serialize nested containers.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return t.Assembly == StubAssembly || t.IsSerializable;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, bool stub)
        {
            switch (v)
            {
                // A null field of a custom serializable class stays null in the clone, whereas
                // Unity's serializer has no null for such classes and gives the clone a new
                // instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Delegate _: return stub ? Skip : Skip;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { object e = CloneValue(a.GetValue(i), map, stub); if (e != Skip) na.SetValue(e, i); }
                    return na;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) { object c = CloneValue(e, map, stub); list.Add(c == Skip ? null : c); }
                return list;
            }
            if (t.IsValueType) return v;
            if (!(t.Assembly == StubAssembly || t.IsSerializable) || v is IDictionary) return Skip;
            return CopyObject(v, map);
        }

        static object CopyObject(object src, Dictionary<Object, Object> map)
        {
            Type t = src.GetType();
            object dst;
            try { dst = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { dst = RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(src, dst, map);
            return dst;
        }
    }
}
