// Stand-in for the Unity engine (Renderer, Collider, Material, Texture, Camera, AudioSource, ParticleSystem, GUIText) - not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    /// <summary>Material state only: colours and texture offsets/scales by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Color color { set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset => GetTextureOffset("_MainTex");

        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
        public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
    }

    /// <summary>
    /// material: like the engine, reading it first makes this renderer its own copy (named "... (Instance)")
    /// of the material it was given; later reads return that copy. Clones of a prefab own copies of their materials.
    /// </summary>
    public class Renderer : Component
    {
        internal Material mat;
        internal bool ownMat;
        public bool enabled { get; set; } = true;
        public Material material
        {
            get
            {
                if (!ownMat) { mat = mat == null ? new Material() : new Material(mat) { name = mat.name + " (Instance)" }; ownMat = true; }
                return mat;
            }
            set { mat = value; ownMat = false; }
        }
        internal static Vector3 AbsScale(Vector3 s) => new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
    }
    public class MeshRenderer : Renderer { }

    /// <summary>bounds: an axis-aligned box of |lossyScale| around the world position.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds => new Bounds(transform.position, Renderer.AbsScale(transform.lossyScale));
    }
    public class BoxCollider : Collider { }

    /// <summary>Orthographic camera looking down +z; orthographicSize is half the view height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get { foreach (Camera c in Engine.Cameras) if (!c.IsDead) return c; return null; }
        }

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
    }

    /// <summary>State only, no sound. isPlaying is false while paused.</summary>
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() { isPlaying = false; }
    }

    /// <summary>State only, no particles drawn.</summary>
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public void Play() { }
    }

    public class GUIText : Behaviour { }
}
