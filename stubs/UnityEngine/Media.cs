// Stand-in for Unity's rendering, animation, audio and display classes: Renderer (MeshRenderer, SkinnedMeshRenderer,
// ParticleSystemRenderer), Material, Sprite, Light, Camera, ParticleSystem, Animator (+ AnimatorStateInfo,
// RuntimeAnimatorController, AnimationClip, StateMachineBehaviour), Animation, AudioSource, AudioClip, RenderSettings,
// QualitySettings and Screen. Recorded state only: nothing is drawn or played, and animators hold no clips.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Tells a component's own reference-type state (material instance, parameter table, event, option list) from
    // the one a clone copied over from its original, so that a clone makes its own on first use.
    internal static class Owned
    {
        private static readonly ConditionalWeakTable<object, HashSet<object>> table = new ConditionalWeakTable<object, HashSet<object>>();

        internal static T Get<T>(object owner, ref T field, Func<T, T> make) where T : class
        {
            HashSet<object> mine = table.GetValue(owner, _ => new HashSet<object>(ReferenceEqualityComparer.Instance));
            if (field != null && mine.Contains(field)) return field;
            field = make(field);
            mine.Add(field);
            return field;
        }

        internal static void Give(object owner, object value)
        {
            if (value != null) table.GetValue(owner, _ => new HashSet<object>(ReferenceEqualityComparer.Instance)).Add(value);
        }
    }

    internal static class MediaState
    {
        internal static void ResetState()
        {
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            QualitySettings.vSyncCount = 1;
            DynamicGI.emissive.Clear();
            Screen.SetResolution(1920, 1080, true);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        internal Material() { name = "Default-Material"; colors["_Color"] = Color.white; }

        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : new Color(0f, 0f, 0f, 0f); }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        private Material mat = new Material();

        public bool enabled { get; set; } = true;

        // Reading gives this renderer its own copy of the material the first time, as Unity does.
        public Material material
        {
            get { return Owned.Get(this, ref mat, m => m == null ? new Material() : new Material(m) { name = m.name + " (Instance)" }); }
            set { mat = value; Owned.Give(this, value); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }

        // The first enabled Camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.AllGameObjects)
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
                    foreach (Camera cam in go.GetComponents<Camera>())
                        if (cam.enabled) return cam;
                }
                return null;
            }
        }
    }

    public class ParticleSystem : Component
    {
        private bool playing;
        private float duration = 5f;
        private float startLifetime = 5f;

        public bool isPlaying { get { return playing; } }
        public MainModule main { get { return new MainModule(this); } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Family(withChildren)) ps.playing = true;
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Family(withChildren)) ps.playing = false;
        }

        private ParticleSystem[] Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration { get { return system.duration; } set { system.duration = value; } }
            public float startLifetimeMultiplier { get { return system.startLifetime; } set { system.startLifetime = value; } }
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        private readonly float time;
        private readonly float clipLength;

        internal AnimatorStateInfo(string stateName, float normalizedTime, float length)
        {
            this.stateName = stateName;
            time = normalizedTime;
            clipLength = length;
        }

        public float normalizedTime { get { return time; } }
        public float length { get { return clipLength; } }

        // Matches "State" or "Layer.State".
        public bool IsName(string name)
        {
            return !string.IsNullOrEmpty(stateName) && (name == stateName || name.EndsWith("." + stateName));
        }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }

    public class Animator : Behaviour
    {
        private sealed class Parameters
        {
            internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
            internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
            internal readonly Dictionary<string, int> ints = new Dictionary<string, int>();
            internal readonly HashSet<string> triggers = new HashSet<string>();
            internal readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
            internal readonly Dictionary<int, KeyValuePair<string, float>> states = new Dictionary<int, KeyValuePair<string, float>>();
        }

        private Parameters parameters;

        // Parameter values are run-time state: a clone starts with none, as in Unity.
        private Parameters P { get { return Owned.Get(this, ref parameters, _ => new Parameters()); } }

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

        /// <summary>
        /// Any parameter name is accepted and stored here, whereas Unity only knows the parameters
        /// its controller declares and logs a warning for any other name.
        /// </summary>
        public void SetBool(string name, bool value) { P.bools[name] = value; }
        public bool GetBool(string name) { return P.bools.TryGetValue(name, out bool b) ? b : P.triggers.Contains(name); }
        public void SetFloat(string name, float value) { P.floats[name] = value; }

        // Damped: moves toward the value by the share deltaTime / dampTime of the remaining distance.
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            P.floats[name] = dampTime <= 0f ? value : current + (value - current) * Mathf.Clamp01(deltaTime / dampTime);
        }

        public float GetFloat(string name) { return P.floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetInteger(string name, int value) { P.ints[name] = value; }
        public int GetInteger(string name) { return P.ints.TryGetValue(name, out int i) ? i : 0; }

        // With no state machine to consume it, a trigger stays set until ResetTrigger; GetBool reads it.
        public void SetTrigger(string name) { P.triggers.Add(name); }
        public void ResetTrigger(string name) { P.triggers.Remove(name); }

        public void SetLayerWeight(int layerIndex, float weight) { P.layerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return P.layerWeights.TryGetValue(layerIndex, out float w) ? w : (layerIndex == 0 ? 1f : 0f); }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            float start = Time.time;
            if (!float.IsNegativeInfinity(normalizedTime)) start -= normalizedTime * StateLength(stateName) / Speed();
            P.states[Math.Max(layer, 0)] = new KeyValuePair<string, float>(stateName, start);
        }

        // The last state Play'd on the layer; normalizedTime counts its length (a clip of that name, else 1 s).
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!P.states.TryGetValue(layerIndex, out KeyValuePair<string, float> state)) return new AnimatorStateInfo(null, 0f, 0f);
            float length = StateLength(state.Key);
            return new AnimatorStateInfo(state.Key, (Time.time - state.Value) * Speed() / length, length);
        }

        /// <summary>
        /// A speed of 0 is read as 1 here, so normalizedTime keeps advancing, whereas in Unity an
        /// Animator with speed 0 holds its state still.
        /// </summary>
        private float Speed() { return speed == 0f ? 1f : speed; }

        private float StateLength(string stateName)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name == stateName && clip.length > 0f) return clip.length;
            return 1f;
        }
    }

    // Legacy Animation component: Play is recorded (isPlaying), there are no clips to end it.
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// This always returns true, whereas Unity's Animation.Play returns false when there is no
        /// default clip to play.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        // A clip of lengthSamples / frequency seconds (Unity's signature); it holds no sound data.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0f
            };
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    // Playback runs on unscaled time (Unity's audio ignores Time.timeScale) and lasts the clip's length / pitch.
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float playStart;
        private float oneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                if (now < oneShotEnd) return true;
                if (!playing) return false;
                if (loop || now < playStart) return true;
                return now < playStart + Duration(clip);
            }
        }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            playing = true;
            playStart = Time.unscaledTime + delay;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored here, whereas Unity scales this one-shot's volume by it.
            if (clip == null) return;
            oneShotEnd = Math.Max(oneShotEnd, Time.unscaledTime + Duration(clip));
        }

        public void Stop() { playing = false; oneShotEnd = float.NegativeInfinity; }

        public void Pause() { playing = false; }

        private float Duration(AudioClip c)
        {
            if (c == null) return 0f;
            float p = Math.Abs(pitch);
            return p > 0f ? c.length / p : float.PositiveInfinity;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    /// <summary>Global illumination: the emissive colour last pushed for each renderer is recorded.</summary>
    public static class DynamicGI
    {
        internal static readonly Dictionary<Renderer, Color> emissive = new Dictionary<Renderer, Color>();
        public static void SetEmissive(Renderer renderer, Color color) { emissive[renderer] = color; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size is visible at once here, whereas Unity applies a resolution change only
            // when the current frame ends, so reads in the same frame still give the old size.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
