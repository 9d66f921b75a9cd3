// Stand-in for the engine's asset types: Texture, Texture2D, Material, Shader, TextAsset, AudioClip (blank art, real text).
using System;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, ETC2_RGBA8 = 47 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    /// <summary>A picture: only its size is kept (read from a PNG header when bytes are loaded).</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Only a PNG header is read and no pixels are kept; a JPG, which Unity also decodes,
        /// returns false here.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            // PNG: 8-byte signature, IHDR chunk with big-endian width and height at offsets 16 and 20
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
        /// <summary>A PNG of the texture's size; the pixels are blank (transparent).</summary>
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(m_Width, 1), h = Math.Max(m_Height, 1);
            System.IO.MemoryStream raw = new System.IO.MemoryStream();
            using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            System.IO.MemoryStream png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            byte[] c = new byte[4];
            BigEndian(c, 0, (int)~crc);
            s.Write(c, 0, 4);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader carrying the name, where Unity gives null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
        public Texture mainTexture { get; set; }
        public void SetTexture(string propertyName, Texture texture)
        {
            // Any property name but _MainTex is ignored in this stub, whereas Unity stores the
            // texture under whatever property name it is given.
            if (propertyName == "_MainTex") mainTexture = texture;
        }
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
        public string text { get { return Decode(m_Bytes); } }
        /// <summary>UTF-8 text, a leading byte order mark skipped.</summary>
        internal static string Decode(byte[] b)
        {
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }
        public override string ToString() { return text; }
    }

    /// <summary>A sound: blank, zero length.</summary>
    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }
}
