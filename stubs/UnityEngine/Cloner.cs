// Stand-in for Object.Instantiate: deep-copies a GameObject tree, copying serialized fields and remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component c = pair.Value as Component;
                if (c != null) c.OnCloned((Component)pair.Key);
            }
            if (parent != null) root.transform.SetParent(parent, false);
            if (placed)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            else if (parent != null)
            {
                root.transform.localPosition = srcGo.transform.localPosition;
                root.transform.localRotation = srcGo.transform.localRotation;
            }
            if (root.activeInHierarchy) Engine.Activate(root);
            return original is GameObject ? (Object)root : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = false;            // activated once the whole tree is built
            map[src] = go;
            map[src.transform] = go.transform;
            go.tag = src.tag;
            go.layer = src.layer;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cg.transform);
            }
            go.m_ActiveSelf = src.m_ActiveSelf;
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    object v = f.GetValue(src);
                    bool ok;
                    object copy = CopyValue(v, f.FieldType, map, out ok);
                    if (ok) f.SetValue(dst, copy);
                }
            }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, out bool ok)
        {
            ok = true;
            // A null stays null even in a field whose type is a [Serializable] class, which
            // Unity's serializer fills with a new instance in the copy.
            if (v == null) return null;
            Type vt = v.GetType();
            Object uo = v as Object;
            if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
            if (vt.IsArray)
            {
                Array a = (Array)v;
                Array r = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { bool k; r.SetValue(CopyValue(a.GetValue(i), vt.GetElementType(), map, out k), i); }
                return r;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                IList r = (IList)Activator.CreateInstance(vt);
                foreach (object e in l) { bool k; r.Add(CopyValue(e, vt.GetGenericArguments()[0], map, out k)); }
                return r;
            }
            // The copy keeps the value's own runtime type, whereas Unity's serializer, without
            // SerializeReference, rebuilds it as the field's declared type and drops a subclass.
            if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly)
            {
                // a class without a parameterless constructor (AnimationCurve) is made empty, then filled
                object r = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(vt, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(v, r, map);
                return r;
            }
            ok = false;
            return null;
        }

        class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return o.GetInstanceID(); }
        }
    }
}
