// Stand-in for the Unity engine (Object.Instantiate: copying a prefab's hierarchy and serialized fields) - not the real engine.
#pragma warning disable SYSLIB0050 // the engine copies fields by the serialization flags
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clones the whole hierarchy with all components. Each component is a new instance (field
    /// initializers run), then public and [SerializeField] fields are copied; references into the
    /// original hierarchy are remapped to the clone's counterparts. Renderers get their own Material copies.
    /// </summary>
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            if (ReferenceEquals(original, null) || original.IsDead) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component oc)
            {
                var map = CloneTree(oc.gameObject, position, rotation, place);
                return map[oc];
            }
            if (original is GameObject og) return CloneTree(og, position, rotation, place)[og];
            if (original is Material m) return new Material(m) { name = m.name + "(Clone)" };
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static Dictionary<Object, Object> CloneTree(GameObject root, Vector3 position, Quaternion rotation, bool place)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CreateObjects(root, null, map);
            clone.name = root.name + "(Clone)";
            clone.transform.localScale = root.transform.localScale;
            clone.transform.position = place ? position : root.transform.position;
            clone.transform.rotation = place ? rotation : root.transform.rotation;
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component src && !(src is Transform))
                {
                    CopyFields(src, (Component)pair.Value, map);
                    if (pair.Value is Renderer r) r.ownMat = r.mat != null;
                }
            return map;
        }

        static GameObject CreateObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            g.activeFlag = src.activeFlag;
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = Engine.AddComponent(g, c.GetType(), false);
            foreach (Transform ch in src.transform.children)
                if (!ch.IsDead) CreateObjects(ch.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (engineType) { if (t == typeof(MonoBehaviour)) continue; }
                    else if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, engineType));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and lists of arrays or lists pass this check, so nested collections are
            // copied here, unlike Unity, which does not serialize them and leaves such fields as
            // their initializers set them.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || Marked(t);
            return Marked(t) && !typeof(Delegate).IsAssignableFrom(t);
        }
        static bool Marked(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0;

        static object Remap(object v, Dictionary<Object, Object> map, bool engineType)
        {
            switch (v)
            {
                case null: return null;
                case Material m when engineType: return new Material(m);
                case Object o: return map.TryGetValue(o, out Object n) ? n : o;
                case Array a:
                    {
                        var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, false), i);
                        return copy;
                    }
                case IList l when v.GetType().IsGenericType:
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) copy.Add(Remap(e, map, false));
                        return copy;
                    }
                // Objects of [Serializable] classes and Dictionary fields come back as the same
                // instance, so original and clone share them. Unity instead gives the clone its
                // own copy of a serializable class and does not copy a Dictionary at all.
                default: return v;
            }
        }
    }
}
