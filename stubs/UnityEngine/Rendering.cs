// Stand-in for the Unity engine: rendering, camera, colliders, animation, particles and terrain (they keep state only).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A camera here starts orthographic, where a camera added in Unity starts in perspective.
        /// </summary>
        public bool isOrthoGraphic = true;
        public float orthographicSize = 1f, fieldOfView = 60f;
        public Rect rect = new Rect(0, 0, 1, 1);
        float m_aspect = -1;
        public float aspect { get { return m_aspect > 0 ? m_aspect : GetScreenWidth() / GetScreenHeight(); } set { m_aspect = value; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject g in PlayerLoop.objects)
                    if (!g.m_destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        public float GetScreenWidth() { return Screen.width * rect.width; }
        public float GetScreenHeight() { return Screen.height * rect.height; }

        // half extents of the view at distance z in front of the camera
        Vector2 Half(float z)
        {
            float h = isOrthoGraphic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            return transform.TransformPoint(new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = transform.InverseTransformPoint(w);
            Vector2 h = Half(l.z);
            float vx = h.x == 0 ? 0.5f : l.x / h.x * 0.5f + 0.5f, vy = h.y == 0 ? 0.5f : l.y / h.y * 0.5f + 0.5f;
            return new Vector3(Screen.width * (rect.x + vx * rect.width), Screen.height * (rect.y + vy * rect.height), l.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        public Vector3 extents { get { return size * 0.5f; } }
        /// <summary>
        /// The box is moved and scaled but not rotated, so a rotated box gets the bounds of an
        /// unrotated one, where Unity's bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        /// <summary>
        /// The first read creates an empty Material with no colours or textures, where Unity gives
        /// a copy of the renderer's shared material.
        /// </summary>
        public Material material { get { if ((object)m_material == null) m_material = new Material(); return m_material; } set { m_material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader;
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
        /// <summary>
        /// The format and mipmap arguments are ignored: every texture keeps Color32 pixels, and
        /// EncodeToPNG always writes 8-bit RGBA.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; pixels = new Color32[width * height]; }
        // the screen shows nothing, so reading it gives opaque black
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < width && y + destY < height) pixels[(y + destY) * width + x + destX] = new Color32(0, 0, 0, 255);
        }
        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; z.WriteByte(c.r); z.WriteByte(c.g); z.WriteByte(c.b); z.WriteByte(c.a); }
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            Be(ihdr, 0, width); Be(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Be(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Be(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            byte[] tail = new byte[4];
            Be(tail, 0, (int)~crc);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationCurve
    {
        /// <summary>
        /// Always 0, where Unity evaluates the curve at the given time.
        /// </summary>
        public float Evaluate(float time) { return 0f; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip = new AnimationClip();
        public WrapMode wrapMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Both overloads set isPlaying and return true whatever the clip or name; only Stop clears
        /// it, as no animation time passes here.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float startSize = 1f, startSpeed = 5f, gravityModifier, time;
        public int particleCount { get { return 0; } }
        public bool isPlaying { get; private set; }
        public bool IsAlive() { return isPlaying; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { Each(withChildren, p => p.isPlaying = true); }
        public void Stop() { Each(true, p => p.isPlaying = false); }
        public void Clear() { Each(true, p => p.time = 0); }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren, bool restart) { Each(withChildren, p => { p.time = restart ? t : p.time + t; p.isPlaying = false; }); }
        void Each(bool withChildren, Action<ParticleSystem> a)
        {
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
            else a(this);
        }
    }

    public class TerrainData : Object
    {
        public Vector3 size = new Vector3(500, 600, 500);
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData = new TerrainData();
        public Vector3 GetPosition() { return transform.position; }
    }
}
