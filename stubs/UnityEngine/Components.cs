// Stand-in for the Unity engine (Renderer, Collider, Material, Texture, Camera, AudioSource, ParticleSystem, GUIText) - not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
        public TextureWrapMode wrapMode { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// <summary>Material state only: colours, texture offsets/scales and textures by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader { get; set; }

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
        public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
        public Vector2 GetTextureScale(string propertyName) => scales.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.one;
        public void SetTexture(string propertyName, Texture t) => textures[propertyName] = t;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
        public void SetFloat(string propertyName, float f) => floats[propertyName] = f;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float f) ? f : 0f;
        public bool HasProperty(string propertyName) => true;
    }

    /// <summary>
    /// material: like the engine, reading it first makes this renderer its own copy (named "... (Instance)")
    /// of the material it was given (through material or sharedMaterial); later reads return that copy.
    /// sharedMaterial reads and writes the material itself. Clones of a prefab own copies of their materials.
    /// </summary>
    public class Renderer : Component
    {
        internal Material mat;
        internal bool ownMat;
        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public Material material
        {
            get
            {
                if (!ownMat) { mat = mat == null ? new Material() : new Material(mat) { name = mat.name + " (Instance)" }; ownMat = true; }
                return mat;
            }
            set { mat = value; ownMat = false; }
        }
        public Material sharedMaterial { get => mat; set { mat = value; ownMat = false; } }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => new[] { mat }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
        public Bounds bounds => new Bounds(transform.position, AbsScale(transform.lossyScale));
        internal static Vector3 AbsScale(Vector3 s) => new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
    }
    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }

    /// <summary>bounds: an axis-aligned box of |lossyScale| around the world position.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds => new Bounds(transform.position, Renderer.AbsScale(transform.lossyScale));
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class MeshCollider : Collider { }

    public class MeshFilter : Component { }

    /// <summary>Orthographic camera looking down +z; orthographicSize is half the view height in world units.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; } = Color.black;
        public float depth { get; set; }
        public float aspect => Screen.width / (float)Screen.height;

        public static Camera main
        {
            get { foreach (Camera c in Engine.Cameras) if (!c.IsDead) return c; return null; }
        }
        public static Camera current => main;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float unit = orthographicSize / (Screen.height / 2f);
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float unit = orthographicSize / (Screen.height / 2f);
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>State only, no sound. Play after Pause resumes; isPlaying is false while paused.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public float time { get; set; }
        public int PlayCount { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; PlayCount++; }
        public void Play(ulong delay) => Play();
        public void Stop() { isPlaying = false; isPaused = false; time = 0; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
        public void PlayOneShot(AudioClip clip) { PlayCount++; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayCount++; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    /// <summary>State only, no particles drawn.</summary>
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public float emissionRate { get; set; } = 10f;
        public float playbackSpeed { get; set; } = 1f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped => !isPlaying && !isPaused;
        public int particleCount { get; private set; }
        public int PlayCount { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; PlayCount++; }
        public void Play(bool withChildren) => Play();
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Stop(bool withChildren) => Stop();
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Clear() { particleCount = 0; }
        public void Emit(int count) { particleCount += count; }
    }

    public class GUIElement : Behaviour { }
    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Material material { get; set; }
        public Vector2 pixelOffset { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }
    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = Color.white;
        public Rect pixelInset { get; set; }
    }
    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
