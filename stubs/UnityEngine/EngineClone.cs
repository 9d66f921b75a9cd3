// Engine stand-in internals: Instantiate, copying a whole hierarchy the way the engine's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>The copy is a root object with the original's world position and rotation and its local scale.</summary>
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
            if (srcGo == null)
            {
                // An Object that is neither a GameObject nor a Component is copied field by field
                // here, so the copy shares arrays, lists and other reference-type fields with the
                // original. Unity's Instantiate copies such an object through its serializer
                // instead.
                Object copy = (Object)CloneMemberwise.Invoke(original, null);
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            BeginSuspend();
            GameObject root;
            try
            {
                root = CopyTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> kv in map)
                    if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
                Transform rt = root.m_Transform, st = srcGo.m_Transform;
                rt.localPosition = st.position; rt.localRotation = st.rotation;
                foreach (Object o in map.Values) if (o is Component) Refresh((Component)o);
            }
            finally { EndSuspend(); }
            return map[original];
        }
        static readonly MethodInfo CloneMemberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_Transform.localPosition = src.m_Transform.localPosition;
            dst.m_Transform.localRotation = src.m_Transform.localRotation;
            dst.m_Transform.localScale = src.m_Transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject cc = CopyTree(child.m_GameObject, map);
                cc.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform) return;
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool library = IsLibrary(t);
                foreach (FieldInfo f in t.GetFields(Inst))
                {
                    if (!Serialized(f, library)) continue;
                    object v = f.GetValue(src);
                    if (CopyValue(v, map, library, out v)) f.SetValue(dst, v);
                }
            }
        }
        /// <summary>Stand-in library types (engine, plugins) keep their state in plain fields: all of them are copied.</summary>
        internal static bool IsLibrary(Type t) { string a = t.Assembly.GetName().Name; return a == "UnityEngine" || a == "Plugins"; }
        /// <summary>The serializer's rule: public or [SerializeField], not static, readonly, const or [NonSerialized].</summary>
        static bool Serialized(FieldInfo f, bool library)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return library || f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }
        /// <summary>What the engine's deserializer gives an object that comes from a scene, a prefab or Instantiate:
        /// serialized strings are never null, arrays and lists are empty rather than null, [Serializable] classes exist.</summary>
        internal static void SerializerDefaults(object target, int depth)
        {
            if (depth <= 0) return;
            Type stop = target is Component ? typeof(MonoBehaviour) : typeof(object);
            for (Type t = target.GetType(); t != null && t != stop && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Inst))
                {
                    if (!Serialized(f, false) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false)
                             && ft.GetConstructor(Type.EmptyTypes) != null && !typeof(IEnumerable).IsAssignableFrom(ft))
                    {
                        object v = Activator.CreateInstance(ft);
                        SerializerDefaults(v, depth - 1);
                        f.SetValue(target, v);
                    }
                }
        }

        static bool CopyValue(object v, Dictionary<Object, Object> map, bool library, out object result)
        {
            result = v;
            if (v == null) return true;
            Object o = v as Object;
            if (o != null) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
            Type vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
            if (vt.IsArray)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), map, library, out e); copy.SetValue(e, i); }
                result = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, copy = (IList)Activator.CreateInstance(vt);
                foreach (object e in l) { object c; CopyValue(e, map, library, out c); copy.Add(c); }
                result = copy;
                return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.GetConstructor(Type.EmptyTypes) != null && !(v is IEnumerable))
            {
                object copy = Activator.CreateInstance(vt);
                bool lib = IsLibrary(vt);
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Inst))
                    {
                        if (!Serialized(f, lib)) continue;
                        object e;
                        if (CopyValue(f.GetValue(v), map, lib, out e)) f.SetValue(copy, e);
                    }
                result = copy;
                return true;
            }
            // not serialized by the engine: library state is shared, a script keeps what its constructor made
            return library;
        }
    }
}
