// Stand-in for UnityEngine.Resources: text files from the Resources folder; prefabs built from their script; blank art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// A file &lt;ResourcesRoot&gt;/path[.ext] answers a TextAsset (or a blank Texture2D/AudioClip for pictures and
        /// sounds). Otherwise a mapping registered with Engine.RegisterPrefab, or a script named after the last
        /// path segment (or that + "_pre"), makes a prefab; a requested component or art type answers a blank.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == null ? "" : type.FullName);
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached) return cached;
            cached = Find(path, type);
            if (cached != null) s_Cache[key] = cached;
            return cached;
        }
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static Object Find(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            bool any = type == null || type == typeof(Object), prefab = any || type == typeof(GameObject);
            if (!typeof(Component).IsAssignableFrom(type ?? typeof(Object)) && type != typeof(GameObject))
            {
                string file = FindFile(path);
                Object asset = file != null ? FileAsset(name, file) : null;
                if (asset != null && (any || type.IsInstanceOfType(asset))) return asset;
                if (type == typeof(TextAsset)) return null;
            }
            Type mapped = Mapped(path);
            if (mapped != null && typeof(Component).IsAssignableFrom(mapped))
            {
                if (prefab) return Prefab(name, mapped);
                if (type.IsAssignableFrom(mapped)) return Prefab(name, mapped).GetComponent(type);
            }
            else if (mapped != null && (any || type.IsAssignableFrom(mapped))) return Blank(mapped, name);
            if (prefab) return Prefab(name, ScriptType(name));
            return Blank(type, name);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true, m_Progress = 1f }; }

        static string FindFile(string path)
        {
            string full = Path.Combine(Engine.ResourcesRoot, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name) return f;
            return null;
        }
        internal static Object FileAsset(string name, string file) { return AssetFor(name, Path.GetExtension(file), File.ReadAllBytes(file)); }
        /// <summary>Pictures and sounds are blanks (a picture keeps its PNG size); every other file is a TextAsset.</summary>
        internal static Object AssetFor(string name, string ext, byte[] bytes)
        {
            switch (ext.ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd":
                    Texture2D tex = new Texture2D(2, 2) { name = name };
                    tex.LoadImage(bytes);
                    return tex;
                case ".wav": case ".ogg": case ".mp3":
                    return new AudioClip { name = name };
                default:
                    return new TextAsset(name, bytes);
            }
        }
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return Prefab(name, null);
            if (typeof(Component).IsAssignableFrom(type)) return Prefab(name, type).GetComponent(type);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static Type Mapped(string path)
        {
            Type best = null; int bestLen = -1;
            foreach (var kv in Engine.s_Prefabs)
            {
                bool match = kv.Key == path || kv.Key.EndsWith("/") && path.StartsWith(kv.Key, StringComparison.Ordinal);
                if (match && kv.Key.Length > bestLen) { best = kv.Value; bestLen = kv.Key.Length; }
            }
            return best;
        }
        static Dictionary<string, Type> s_Scripts;
        static int s_ScriptAssemblies;
        /// <summary>The concrete script class called name (or name + "_pre"), case ignored, the first loaded winning;
        /// the index of scripts is built once, and again only after another assembly has loaded.</summary>
        static Type ScriptType(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (s_Scripts == null || assemblies.Length != s_ScriptAssemblies)
            {
                s_Scripts = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                s_ScriptAssemblies = assemblies.Length;
                foreach (Assembly a in assemblies)
                    foreach (Type t in Engine.SafeTypes(a))
                        if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract) s_Scripts.TryAdd(t.Name, t);
            }
            Type found;
            return s_Scripts.TryGetValue(name, out found) || s_Scripts.TryGetValue(name + "_pre", out found) ? found : null;
        }

        /// <summary>A prefab asset (outside the scene, never awake) carrying the script, its inspector fields filled with placeholders.</summary>
        internal static GameObject Prefab(string name, Type script)
        {
            bool was = Engine.s_CreatingAsset;
            Engine.s_CreatingAsset = true;
            try
            {
                GameObject go = new GameObject(name);
                if (script != null) Fill(go.AddComponent(script), 2);
                foreach (Component c in go.GetComponentsInChildren<Component>(true)) Engine.SerializerDefaults(c, 4);
                return go;
            }
            finally { Engine.s_CreatingAsset = was; }
        }
        /// <summary>Inspector fields (public without [HideInInspector], or [SerializeField]) of type GameObject or a
        /// component get a blank child object (carrying that component); arrays and lists stay empty. Only the game's
        /// scripts are filled: engine and plugin components keep their own defaults.</summary>
        static void Fill(Component c, int depth)
        {
            if (depth <= 0 || c == null || Engine.IsLibrary(c.GetType())) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null) continue;
                    if (!(f.IsPublic && !f.IsDefined(typeof(HideInInspector), true) || f.IsDefined(typeof(SerializeField), true))) continue;
                    Type ft = f.FieldType;
                    if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)) continue;
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(c.transform, false);
                    if (ft == typeof(GameObject)) { f.SetValue(c, child); continue; }
                    Component part = ft == typeof(Transform) ? child.transform : child.AddComponent(ft);
                    f.SetValue(c, part);
                    if (part is MonoBehaviour) Fill(part, depth - 1);
                }
        }
    }
}
