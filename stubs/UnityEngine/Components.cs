// Part of the stand-in for the Unity engine: animation, audio, particles, renderers, materials, textures, sprites, cameras, gizmos.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An animation clip asset; a blank clip lasts one second.</summary>
    public class AnimationClip : Object
    {
        internal float m_Length = 1f;

        public float length
        {
            get { return m_Length; }
        }
    }

    /// <summary>The playback state of one named animation of an Animation component.</summary>
    public sealed class AnimationState
    {
        public string name { get; set; }

        public float length { get; internal set; }

        /// <summary>Seconds since the start; goes past length while a looping animation plays, as in Unity.</summary>
        public float time { get; set; }

        public float speed { get; set; } = 1f;

        public WrapMode wrapMode { get; set; }

        public bool enabled { get; set; }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// <summary>Legacy animation: named states with a length, advanced each frame while playing.</summary>
    public class Animation : Behaviour
    {
        private List<AnimationState> m_States = new List<AnimationState>();
        private AnimationClip m_Clip;
        private WrapMode m_WrapMode;

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        /// <summary>Sets the wrap mode of every state, and of states made later.</summary>
        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set
            {
                m_WrapMode = value;
                foreach (AnimationState s in m_States)
                {
                    s.wrapMode = value;
                }
            }
        }

        public bool isPlaying
        {
            get { return m_States.Exists(s => s.enabled); }
        }

        /// <summary>The state of that name; an unknown name gets a state lasting one second (or the default clip's length).</summary>
        public AnimationState this[string name]
        {
            get { return GetState(name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState { name = newName, length = clip.length, wrapMode = m_WrapMode });
        }

        public bool Play()
        {
            return m_Clip != null && Play(m_Clip.name);
        }

        /// <summary>Plays the animation and stops (rewinds) the others; one already playing carries on.</summary>
        public bool Play(string animation)
        {
            AnimationState state = GetState(animation);
            foreach (AnimationState s in m_States)
            {
                if (s != state)
                {
                    Rewind(s);
                }
            }
            state.enabled = true;
            return true;
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = m_States.Find(s => s.name == name);
            return state != null && state.enabled;
        }

        public void Stop()
        {
            m_States.ForEach(Rewind);
        }

        public void Stop(string name)
        {
            AnimationState state = m_States.Find(s => s.name == name);
            if (state != null)
            {
                Rewind(state);
            }
        }

        /// <summary>Applies the current pose: nothing is drawn.</summary>
        public void Sample()
        {
        }

        protected internal override void StandInTick(float deltaTime)
        {
            foreach (AnimationState s in m_States)
            {
                if (!s.enabled)
                {
                    continue;
                }
                s.time += deltaTime * s.speed;
                bool once = s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once;
                if (once && (s.time >= s.length || s.time < 0f))
                {
                    Rewind(s);
                }
            }
        }

        private static void Rewind(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        private AnimationState GetState(string name)
        {
            AnimationState state = m_States.Find(s => s.name == name);
            if (state == null)
            {
                float length = m_Clip != null && m_Clip.name == name ? m_Clip.length : 1f;
                state = new AnimationState { name = name, length = length, wrapMode = m_WrapMode };
                m_States.Add(state);
            }
            return state;
        }
    }

    /// <summary>What GetCurrentAnimatorStateInfo answers; a state's name serves as its tag.</summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_Name = name;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }

        public float length { get; }

        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }

        public bool IsTag(string tag)
        {
            return m_Name != null && tag == m_Name;
        }
    }

    /// <summary>Keeps parameters, triggers (until reset) and a current state set by Play or CrossFade; each state lasts one second.</summary>
    public class Animator : Behaviour
    {
        private sealed class Parameter
        {
            public string name;
            public float number;
            public bool flag;
        }

        private List<Parameter> m_Parameters = new List<Parameter>();
        private string m_State = "";
        private float m_StateTime;

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            Param(name).flag = value;
        }

        /// <summary>Also reads a trigger: true while it is set.</summary>
        public bool GetBool(string name)
        {
            return Param(name).flag;
        }

        public void SetTrigger(string name)
        {
            Param(name).flag = true;
        }

        public void ResetTrigger(string name)
        {
            Param(name).flag = false;
        }

        public void SetInteger(string name, int value)
        {
            Param(name).number = value;
        }

        public int GetInteger(string name)
        {
            return (int)Param(name).number;
        }

        public void SetFloat(string name, float value)
        {
            Param(name).number = value;
        }

        public float GetFloat(string name)
        {
            return Param(name).number;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State = stateName;
            m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        /// <summary>No blending: the state becomes current at once.</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, m_StateTime, 1f);
        }

        /// <summary>No transition is ever in progress: an empty state.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return default(AnimatorStateInfo);
        }

        protected internal override void StandInTick(float deltaTime)
        {
            m_StateTime += deltaTime * speed;
        }

        private Parameter Param(string name)
        {
            Parameter p = m_Parameters.Find(x => x.name == name);
            if (p == null)
            {
                p = new Parameter { name = name };
                m_Parameters.Add(p);
            }
            return p;
        }
    }

    /// <summary>A sound asset; a blank clip has no samples and lasts 0 s.</summary>
    public class AudioClip : Object
    {
        private int m_Samples;
        private int m_Frequency;

        public float length
        {
            get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
        }
    }

    /// <summary>Keeps its settings; plays for the clip's length (scaled by pitch) unless looping. Nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private float m_Pitch = 1f;
        private bool m_Loop;
        private bool m_Mute;
        private bool m_PlayOnAwake = true;
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;
        private float m_OneShotLeft;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isPlaying
        {
            get { return !m_Paused && (m_Playing || m_OneShotLeft > 0f); }
        }

        public void Play()
        {
            m_Paused = false;
            m_Time = 0f;
            m_Playing = m_Clip != null;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_OneShotLeft = 0f;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                m_Paused = false;
                m_OneShotLeft = Mathf.Max(m_OneShotLeft, clip.length / Mathf.Max(Mathf.Abs(m_Pitch), 0.01f));
            }
        }

        protected internal override void StandInTick(float deltaTime)
        {
            if (m_Paused)
            {
                return;
            }
            m_OneShotLeft -= deltaTime;
            if (m_Playing)
            {
                m_Time += deltaTime * Mathf.Abs(m_Pitch);
                if (m_Clip == null || !m_Loop && m_Time >= m_Clip.length)
                {
                    m_Playing = false;
                    m_Time = 0f;
                }
            }
        }
    }

    /// <summary>Keeps whether it plays and its start size; no particles are made.</summary>
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private float m_StartSize = 1f;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        /// <summary>Obsolete in Unity (main.startSize), still used by the game.</summary>
        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = true;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = false;
            }
        }

        /// <summary>Removes the particles: there are none.</summary>
        public void Clear()
        {
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }

    /// <summary>Keeps its materials; reading material or materials gives this renderer its own copies, as in Unity.</summary>
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Materials = new Material[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material material
        {
            get { return Owned()[0]; }
            set { SetFirst(value); }
        }

        public Material[] materials
        {
            get { return (Material[])Owned().Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        private void SetFirst(Material value)
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            m_Materials[0] = value;
        }

        /// <summary>A blank material stands for missing art; shared ones are copied once for this renderer.</summary>
        private Material[] Owned()
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] == null)
                {
                    m_Materials[i] = new Material { m_Owner = this };
                }
                else if (m_Materials[i].m_Owner != this)
                {
                    m_Materials[i] = new Material(m_Materials[i]) { m_Owner = this };
                }
            }
            return m_Materials;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>Keeps colours and the main texture by property name; color is "_Color" (white at first, as in the standard shader).</summary>
    public class Material : Object
    {
        internal Renderer m_Owner;
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color> { { "_Color", Color.white } };
        private Texture m_MainTexture;

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_MainTexture = source.m_MainTexture;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : default(Color);
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }

        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        /// <summary>Frees the GPU copy: there is none.</summary>
        public void Release()
        {
        }
    }

    /// <summary>A sprite asset: the area of a texture it shows (empty for a blank placeholder).</summary>
    public class Sprite : Object
    {
        private Rect m_Rect;
        private Texture2D m_Texture;

        public Rect rect
        {
            get { return m_Rect; }
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect };
        }
    }

    /// <summary>A perspective camera over the whole screen (Screen.width x Screen.height); nothing is drawn.</summary>
    public class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera()
        {
            s_Cameras.Add(this);
        }

        /// <summary>The first enabled camera tagged "MainCamera" in an active object.</summary>
        public static Camera main
        {
            get
            {
                s_Cameras.RemoveAll(c => c.m_Destroyed);
                return s_Cameras.Find(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
            }
        }

        public float fieldOfView { get; set; } = 60f;

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public RenderTexture targetTexture { get; set; }

        /// <summary>The ray from the near plane through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            Quaternion rotation = transform.rotation;
            return new Ray(transform.position + rotation * (local * nearClipPlane), rotation * local);
        }

        /// <summary>Screen pixels of a world point; z is its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float z = Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float x = local.x / (z * tan * aspect);
            float y = local.y / (z * tan);
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
