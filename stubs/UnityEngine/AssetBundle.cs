// Stand-in for UnityEngine.AssetBundle: a mission pack is a ZIP archive of plain files (text assets; art and sound blank).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, KeyValuePair<string, byte[]>> m_Files = new Dictionary<string, KeyValuePair<string, byte[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reads a ZIP archive; null if the bytes are not one (the engine's answer for a broken bundle).</summary>
        internal static AssetBundle FromBytes(byte[] bytes, string source)
        {
            try
            {
                AssetBundle b = new AssetBundle { name = source == null ? "" : Path.GetFileNameWithoutExtension(source) };
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(ms);
                        string key = Path.GetFileNameWithoutExtension(e.Name);
                        if (!b.m_Files.ContainsKey(key)) b.m_Files[key] = new KeyValuePair<string, byte[]>(Path.GetExtension(e.Name), ms.ToArray());
                    }
                return b;
            }
            catch (Exception e)
            {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded: " + e.Message);
                return null;
            }
        }


        /// <summary>The file whose name without extension matches: text as a TextAsset, pictures and sounds as blanks; null if none.</summary>
        public Object Load(string name)
        {
            KeyValuePair<string, byte[]> f;
            if (m_Destroyed || !m_Files.TryGetValue(name, out f)) return null;
            return Resources.AssetFor(name, f.Key, f.Value);
        }
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }
}
