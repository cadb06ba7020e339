// Part of the stand-in for the Unity engine: animation, audio, particles, renderers, materials, textures, sprites, cameras, gizmos.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An animation clip asset (the game reads only its name).
    /// </summary>
    public class AnimationClip : Object
    {
    }

    /// <summary>
    /// The playback state of one named animation of an Animation component.
    /// </summary>
    public sealed class AnimationState
    {
        internal string name;
        internal WrapMode wrapMode;
        internal bool enabled;

        /// <summary>
        /// Every state lasts one second: no clip data is loaded.
        /// </summary>
        public float length { get; } = 1f;

        /// <summary>
        /// Seconds since the start; goes past length while a looping animation plays, as in Unity.
        /// </summary>
        public float time { get; set; }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// <summary>
    /// Legacy animation: named states with a length, advanced each frame while playing.
    /// </summary>
    public class Animation : Behaviour
    {
        private List<AnimationState> m_States = new List<AnimationState>();
        private WrapMode m_WrapMode;

        /// <summary>
        /// Sets the wrap mode of every state, and of states made later.
        /// </summary>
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

        /// <summary>
        /// The state of that name; an unknown name gets a new state.
        /// </summary>
        public AnimationState this[string name]
        {
            // Unity gives null for a name that has no clip. Here every name answers, and a state
            // is made on the spot.
            get { return GetState(name); }
        }

        /// <summary>
        /// Plays the animation and stops (rewinds) the others; one already playing carries on.
        /// </summary>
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
            // This always answers true, even when no clip stands behind the name. Unity answers
            // false when the animation cannot be played.
            return true;
        }

        public void Stop()
        {
            m_States.ForEach(Rewind);
        }

        /// <summary>
        /// Applies the current pose: nothing is drawn.
        /// </summary>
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
                s.time += deltaTime;
                // In Unity, Default takes the clip's own wrap mode. With no clip here, Default
                // ends the same way as Once.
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
                state = new AnimationState { name = name, wrapMode = m_WrapMode };
                m_States.Add(state);
            }
            return state;
        }
    }

    /// <summary>
    /// What GetCurrentAnimatorStateInfo answers: the stand-in's Animator is never in a state, so it has no tag.
    /// </summary>
    public struct AnimatorStateInfo
    {
        public bool IsTag(string tag)
        {
            return false;
        }
    }

    /// <summary>
    /// Keeps parameters and triggers (until reset); it has no controller, so it never enters a state.
    /// </summary>
    public class Animator : Behaviour
    {
        private sealed class Parameter
        {
            public string name;
            public float floatValue;
            public bool boolValue;
        }

        private List<Parameter> m_Parameters = new List<Parameter>();

        public void SetBool(string name, bool value)
        {
            Param(name).boolValue = value;
        }

        public void SetTrigger(string name)
        {
            Param(name).boolValue = true;
        }

        public void ResetTrigger(string name)
        {
            Param(name).boolValue = false;
        }

        public void SetInteger(string name, int value)
        {
            Param(name).floatValue = value;
        }

        public void SetFloat(string name, float value)
        {
            Param(name).floatValue = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return default(AnimatorStateInfo);
        }

        /// <summary>
        /// No transition is ever in progress.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return default(AnimatorStateInfo);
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

    /// <summary>
    /// A sound asset: a blank placeholder (no sound is loaded), so it has no samples and lasts 0 s.
    /// </summary>
    public class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }

    /// <summary>
    /// Keeps its settings; plays for the clip's length unless looping. Nothing is heard.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private bool m_Loop;
        private bool m_Mute;
        private bool m_PlayOnAwake = true;
        private bool m_Playing;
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
            get { return m_Playing || m_OneShotLeft > 0f; }
        }

        public void Play()
        {
            m_Time = 0f;
            m_Playing = m_Clip != null;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
            m_OneShotLeft = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                m_OneShotLeft = Mathf.Max(m_OneShotLeft, clip.length);
            }
        }

        protected internal override void StandInTick(float deltaTime)
        {
            m_OneShotLeft -= deltaTime;
            if (m_Playing)
            {
                m_Time += deltaTime;
                if (m_Clip == null || !m_Loop && m_Time >= m_Clip.length)
                {
                    m_Playing = false;
                    m_Time = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Keeps its start size; no particles are made.
    /// </summary>
    public class ParticleSystem : Component
    {
        private float m_StartSize = 1f;

        /// <summary>
        /// Obsolete in Unity (main.startSize), still used by the game.
        /// </summary>
        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }
    }

    /// <summary>
    /// Has one material, a blank one of its own made when first read (nothing sets a renderer's materials).
    /// </summary>
    public class Renderer : Component
    {
        private Material[] m_Materials;

        public Material material
        {
            get { return Owned()[0]; }
        }

        public Material[] materials
        {
            get { return (Material[])Owned().Clone(); }
        }

        private Material[] Owned()
        {
            if (m_Materials == null)
            {
                m_Materials = new[] { new Material() };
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

    /// <summary>
    /// Keeps colours by property name and the main texture.
    /// </summary>
    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Texture m_MainTexture;

        internal Material()
        {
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
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// Frees the GPU copy: there is none.
        /// </summary>
        public void Release()
        {
        }
    }

    /// <summary>
    /// A sprite asset: a blank placeholder (its art is not loaded), so the area it shows is empty.
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect { get; }
    }

    /// <summary>
    /// A perspective camera over the whole screen (Screen.width x Screen.height), with Unity's default
    /// 60 degree field of view and 0.3 near plane; nothing is drawn.
    /// </summary>
    public class Camera : Behaviour
    {
        private const float FieldOfView = 60f;
        private const float NearClipPlane = 0.3f;
        private static List<Camera> s_Cameras = new List<Camera>();

        public Camera()
        {
            s_Cameras.Add(this);
        }

        /// <summary>
        /// The first enabled camera tagged "MainCamera" in an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                s_Cameras.RemoveAll(c => c.m_Destroyed);
                return s_Cameras.Find(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>
        /// The ray from the near plane through a screen point (pixels, origin bottom left).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            Quaternion rotation = transform.rotation;
            return new Ray(transform.position + rotation * (local * NearClipPlane), rotation * local);
        }

        /// <summary>
        /// Screen pixels of a world point; z is its distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float z = Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float x = local.x / (z * tan * aspect);
            float y = local.y / (z * tan);
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    /// <summary>
    /// Editor drawing: nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
