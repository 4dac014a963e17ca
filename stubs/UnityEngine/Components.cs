// Stand-in for Unity's rendering, animation, audio, particle, wind and video components. Nothing is drawn or heard:
// each keeps the state the game sets and reads (a legacy Animation plays its clip for its length, a particle system
// plays or stops, a video reaches its end after its length).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Empty here: no pixels are read, unlike Unity, which copies them from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        // a blank image: the screen is not rendered here, so the picture is empty
        public byte[] EncodeToPNG() { return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="); }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }


    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even past the clip's length, whereas Unity stops a
        /// non-looping source at the clip's end.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    // Unity's legacy Animation: plays a named clip for its length; clip events
    // are the host's part.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        string m_Playing;
        float m_Time;

        public bool Play() { return Play(clip != null ? clip.name : ""); }
        /// <summary>
        /// Returns true for any name, even one with no clip, whereas Unity returns false when it
        /// cannot play.
        /// </summary>
        public bool Play(string name)
        {
            m_Playing = name;
            m_Time = 0f;
            return true;
        }
        public void Stop() { m_Playing = null; }
        public bool isPlaying { get { return m_Playing != null; } }
        public bool IsPlaying(string name) { return m_Playing == name; }

        internal override void OnEngineUpdate()
        {
            if (m_Playing == null) return;
            float length = clip != null && clip.name == m_Playing ? clip.length : 1f;
            m_Time += Time.deltaTime;
            // Only Loop keeps playing: PingPong stops after one length here, whereas Unity plays
            // it back and forth until stopped.
            if (m_Time >= length && wrapMode != WrapMode.Loop) m_Playing = null;
        }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem m_System;
            public float startSpeedMultiplier
            {
                get { return m_System.startSpeed; }
                set { m_System.startSpeed = value; }
            }
        }

        public float startSpeed = 5f;
        public float gravityModifier;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public MainModule main { get { return new MainModule { m_System = this }; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        internal override void OnEngineEnable() { if (playOnAwake) isPlaying = true; }
    }

    public class WindZone : Component
    {
        public float windMain;
    }
}

namespace UnityEngine.Video
{
    // Stand-in for VideoPlayer: plays for its length (seconds of game time) and then raises loopPointReached.
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public double length = 1.0;
        public double time;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        internal override void OnEngineEnable() { if (playOnAwake) isPlaying = true; }

        internal override void OnEngineUpdate()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= length)
            {
                time = length;
                isPlaying = false;
                if (loopPointReached != null) loopPointReached(this);
            }
        }
    }
}
