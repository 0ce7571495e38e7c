// Stand-in for the engine's audio, particles, animation and rendering holders (the engine is not
// available here). Nothing is heard or drawn: audio keeps its time, the rest keep their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; }
    }

    /// <summary>
    /// Its time runs with real time while it plays and stops at the clip's length.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float volume = 1f;

        public float time { get; private set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        private void Update()
        {
            if (isPlaying)
            {
                time = Mathf.Min(time + Time.realDeltaTime, clip.length);
                isPlaying = time < clip.length;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize;
        public float startLifetime;
        public float emissionRate;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Nothing here ever sets isPlaying back to false, even with loop off, whereas Unity
            // stops a non-looping particle system once its duration has passed and its particles
            // are gone.
            isPlaying = true;
        }
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // A name with no state yet gets a new state here, so this indexer never gives
                // null; Unity's Animation indexer gives null for a name that has no animation
                // state.
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            isPlaying = clip != null;
            return isPlaying;
        }

        public void Rewind()
        {
            foreach (AnimationState state in states.Values)
            {
                state.time = 0f;
            }
        }
    }

    public class TrailRenderer : Component
    {
    }

    public class Material : Object
    {
        public Color color;
    }

    public class GUIText : Behaviour
    {
        public string text = "";

        public Material material = new Material();

        public Vector2 pixelOffset;
    }

    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; }

        public int maximumLOD { get; set; }
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential,
        ExponentialSquared
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; }
        public static float fogDensity { get; set; }
    }
}
