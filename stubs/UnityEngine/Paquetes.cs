// Stand-in for Unity's NavMeshAgent (no navmesh: it walks straight at its destination), the
// PlayableDirector (time runs with frames), the audio mixer, and the outside packages the scripts
// use: UnityStandardAssets' CrossPlatformInput and ImageEffects, and three CameraFilterPack
// behaviours (nothing draws). Not Unity, not those packages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour // a MonoBehaviour here so the frame loop runs its Update
    {
        Vector3 destino;
        bool conRuta;
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped, updatePosition = true, updateRotation = true;
        public Vector3 velocity { get; set; }
        public Vector3 nextPosition { get => transform.position; set { if (updatePosition) transform.position = value; } }
        public bool hasPath => conRuta;
        public Vector3 destination { get => destino; set => SetDestination(value); }
        public float remainingDistance => conRuta ? Vector3.Distance(transform.position, destino) : 0;
        public bool SetDestination(Vector3 d) { destino = d; conRuta = true; return true; }
        public bool Warp(Vector3 p) { transform.position = p; conRuta = false; return true; }

        void Update()
        {
            if (!conRuta || isStopped || remainingDistance <= stoppingDistance) { velocity = Vector3.zero; return; }
            Vector3 antes = transform.position;
            // Moves at full speed from the first frame and stops dead inside stoppingDistance,
            // whereas Unity's agent speeds up and brakes by its acceleration setting.
            Vector3 siguiente = Vector3.MoveTowards(antes, destino, speed * Time.deltaTime);
            if (updatePosition) transform.position = siguiente;
            velocity = Time.deltaTime > 0 ? (siguiente - antes) / Time.deltaTime : Vector3.zero;
            Vector3 dir = destino - antes; dir.y = 0;
            // Turns to face the move direction in one frame, whereas Unity's agent turns at most
            // angularSpeed degrees per second.
            if (updateRotation && dir.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(dir);
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public enum DirectorWrapMode { Hold, Loop, None }
    public class PlayableAsset : Object { public double duration = 1; }

    public class PlayableDirector : MonoBehaviour // a MonoBehaviour here so the frame loop runs its Awake and Update
    {
        public PlayableAsset playableAsset;
        public DirectorWrapMode extrapolationMode = DirectorWrapMode.None;
        public bool playOnAwake;
        public double time, initialTime;
        public PlayState state { get; private set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0;
        /// <summary>
        /// Play carries on from the current time and ignores initialTime, whereas Unity's director
        /// starts from initialTime when first played.
        /// </summary>
        public void Play() { state = PlayState.Playing; }
        public void Stop() { state = PlayState.Paused; time = 0; }

        void Awake() { if (playOnAwake) Play(); }
        void Update()
        {
            if (state != PlayState.Playing) return;
            time += Time.deltaTime;
            if (time >= duration)
            {
                if (extrapolationMode == DirectorWrapMode.Loop) time %= Math.Max(duration, 1e-6);
                else if (extrapolationMode == DirectorWrapMode.Hold) time = duration;
                else Stop();
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;
        /// <summary>The last snapshot transitioned to, per mixer (null mixer shared).</summary>
        public static AudioMixerSnapshot ultimo;
        /// <summary>
        /// The transition time t is ignored and no mixer value changes; this stub only records the
        /// snapshot in ultimo, whereas Unity blends the mixer toward the snapshot over t seconds.
        /// </summary>
        public void TransitionTo(float t) => ultimo = this;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> pulsados = new HashSet<string>();
        static readonly Dictionary<string, int> bajadas = new Dictionary<string, int>();
        static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();

        // Pressed between frames (by the host's pointer events), a button is down on the next frame.
        static bool EnEsteFotograma(Dictionary<string, int> d, string n) => d.TryGetValue(n, out int f) && f == UnityEngine.Time.frameCount;

        public static bool GetButton(string n) => pulsados.Contains(n);
        public static bool GetButtonDown(string n) => EnEsteFotograma(bajadas, n);
        public static float GetAxis(string n) => ejes.TryGetValue(n, out float v) ? v : 0;
        public static void SetButtonDown(string n) { pulsados.Add(n); bajadas[n] = UnityEngine.Time.frameCount + 1; }
        public static void SetButtonUp(string n) { pulsados.Remove(n); }
        public static void SetAxis(string n, float v) => ejes[n] = v;
        internal static void Reiniciar() { pulsados.Clear(); bajadas.Clear(); ejes.Clear(); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : UnityEngine.MonoBehaviour { }
    public class Bloom : PostEffectsBase { public float bloomIntensity = 0.5f; public UnityEngine.Shader lensFlareShader, screenBlendShader, blurAndFlaresShader, brightPassFilterShader; }
    public class MotionBlur : PostEffectsBase { public float blurAmount = 0.8f; public UnityEngine.Shader shader; }
    public class VignetteAndChromaticAberration : PostEffectsBase { public float intensity = 0.375f, chromaticAberration = 0.2f; public UnityEngine.Shader vignetteShader, separableBlurShader, chromAberrationShader; }
}

public class CameraFilterPack_TV_WideScreenHorizontal : UnityEngine.MonoBehaviour { }
public class CameraFilterPack_FX_EarthQuake : UnityEngine.MonoBehaviour { }
public class CameraFilterPack_AAA_Blood_Plus : UnityEngine.MonoBehaviour { }
