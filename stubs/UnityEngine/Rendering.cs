// Stand-in for the Unity engine (UnityEngine): what would be drawn or heard (nothing is drawn; the state is kept).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Keeps renderer, sound and particle state in fields and draws or plays nothing.
    /// </summary>
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        int order;
        string layerName = "Default";
        [NonSerialized] Material instance;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public int sortingOrder { get { return order; } set { order = value; } }
        public string sortingLayerName { get { return layerName; } set { layerName = value; } }
        // Like Unity's, the renderer's own copy of its material.
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
        // A one-unit sprite scaled by the transform.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0f));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        Color tint = Color.white;
        Sprite image;

        public Color color { get { return tint; } set { tint = value; } }
        public Sprite sprite { get { return image; } set { image = value; } }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, Math.Max(0, value)); }
        }
        // Like Unity's: sets up to positionCount points.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        }
    }

    // Plays when its object becomes active; done (not playing) once its duration has passed.
    public class ParticleSystem : Component
    {
        /// <summary>
        /// A new Unity particle system lasts 5 seconds and loops, but here it lasts 1 second and
        /// stops.
        /// </summary>
        float duration = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] double startTime;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration { get { return system.duration; } set { system.duration = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return playing && Engine.time < startTime + duration - 1e-5; } }
        public void Play() { playing = true; startTime = Engine.time; }
        public void Stop() { playing = false; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] string state;

        // Records the state asked for.
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip sound;
        [NonSerialized] bool playing;

        public AudioClip clip { get { return sound; } set { sound = value; } }
        /// <summary>
        /// Stays true until Stop, while Unity's turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
