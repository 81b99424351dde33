/*
 * Puts the game into a slow-motion state on a key press and takes it back out, ramping the global
 * time scale, the global listener volume and the bloom, motion blur and vignette effects on one
 * camera. Start creates two audio sources and finds or adds the three camera effects. ToggleSlowMo
 * stops any running ramp and starts the enabling or disabling coroutine, chosen by the on flag
 * that each coroutine flips as it begins.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System.Collections;

/// <summary>
/// Activa un efecto slow-mo visual intenso con blur, vignette y sonido.
/// </summary>
public class CinematicSlowMo : MonoBehaviour
{
    /// <summary>
    /// Must be set in the inspector, because Start reads it without a null check.
    /// </summary>
    [SerializeField] private Camera camaraEvento;
    private MotionBlur _MotionBlur;
    private VignetteAndChromaticAberration _Vignette;
    private Bloom _Bloom;
    public AudioClip OnSound_Clip;
    public AudioClip OffSound_Clip;
    private AudioSource OnSoundSource;
    private AudioSource OffSoundSource;
    private bool on;
    public KeyCode EnablingKey = KeyCode.X;
    /// <summary>
    /// Target Time.timeScale at full slow motion; halfway through a 0.5 s enabling ramp the scale
    /// is Lerp(1, 0.1, 0.5) = 0.55.
    /// </summary>
    public float TimeScale = 0.1f;
    public float Volume = 0.2f;
    public float BloomIntensity = 0.8f;
    public float BlurAmount = 0.8f;
    public float VignetteIntensity = 0.3f;
    public float SlowMoEnablingTime = 0.5f;
    public float SlowMoDisablingTime = 0.3f;

    void Start()
    {
        // Each clip gets its own source, and playOnAwake is off so neither clip plays when the
        // source is added.
        OnSoundSource = gameObject.AddComponent<AudioSource>();
        OffSoundSource = gameObject.AddComponent<AudioSource>();
        OnSoundSource.playOnAwake = false;
        OffSoundSource.playOnAwake = false;
        OnSoundSource.clip = OnSound_Clip;
        OffSoundSource.clip = OffSound_Clip;

        // An effect already on the camera is reused with its current settings; an added one gets
        // its shaders and zero strength, so nothing shows until a ramp runs.
        if (camaraEvento.GetComponent<Bloom>() != null)
            _Bloom = camaraEvento.GetComponent<Bloom>();
        else {
            _Bloom = camaraEvento.gameObject.AddComponent<Bloom>();
            _Bloom.blurAndFlaresShader = Shader.Find("Hidden/BlurAndFlares");
            _Bloom.brightPassFilterShader = Shader.Find("Hidden/BrightPassFilter2");
            _Bloom.lensFlareShader = Shader.Find("Hidden/LensFlareCreate");
            _Bloom.screenBlendShader = Shader.Find("Hidden/BlendForBloom");
            _Bloom.bloomIntensity = 0f;
        }
        if (camaraEvento.GetComponent<MotionBlur>() != null)
            _MotionBlur = camaraEvento.GetComponent<MotionBlur>();
        else {
            _MotionBlur = camaraEvento.gameObject.AddComponent<MotionBlur>();
            _MotionBlur.shader = Shader.Find("Hidden/MotionBlur");
            _MotionBlur.blurAmount = 0f;
        }
        if (camaraEvento.GetComponent<VignetteAndChromaticAberration>())
            _Vignette = camaraEvento.GetComponent<VignetteAndChromaticAberration>();
        else
        {
            _Vignette = camaraEvento.gameObject.AddComponent<VignetteAndChromaticAberration>();
            _Vignette.vignetteShader = Shader.Find("Hidden/Vignetting");
            _Vignette.chromAberrationShader = Shader.Find("Hidden/ChromaticAberration");
            _Vignette.separableBlurShader = Shader.Find("Hidden/SeparableBlur");
            _Vignette.chromaticAberration = 0f;
            _Vignette.intensity = 0f;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(EnablingKey)) ToggleSlowMo();
    }

    /// <summary>
    /// Activa o desactiva el efecto de slow-motion con efectos visuales intensos.
    /// </summary>
    public void ToggleSlowMo()
    {
        // A ramp still running is stopped so it cannot undo the new one.
        StopAllCoroutines();
        if (on == false) StartCoroutine(StartSlowMo());
        else StartCoroutine(StopSlowMo());
    }

    /// <summary>
    /// Corrutina que activa el efecto de slow-motion con blur, bloom y vignette.
    /// </summary>
    IEnumerator StartSlowMo()
    {
        // Set before the ramp so a toggle during it starts the opposite ramp.
        on = true;
        if (OnSoundSource != null) OnSoundSource.Play();

        // t advances by Time.deltaTime, which Time.timeScale scales, so the ramp lasts longer in
        // real time as the game slows. A duration of 0 or less skips the loop.
        for (float t = 0f; t < SlowMoEnablingTime; t += Time.deltaTime)
        {
            _Bloom.bloomIntensity = Mathf.Lerp(0f, BloomIntensity, t / SlowMoEnablingTime);
            _MotionBlur.blurAmount = Mathf.Lerp(0f, BlurAmount, t / SlowMoEnablingTime);
            _Vignette.intensity = Mathf.Lerp(0f, VignetteIntensity, t / SlowMoEnablingTime);
            // AudioListener.volume and Time.timeScale apply to the whole game, not only to this
            // object.
            AudioListener.volume = Mathf.Lerp(1f, Volume, t / SlowMoEnablingTime);
            Time.timeScale = Mathf.Lerp(1f, TimeScale, t / SlowMoEnablingTime);
            yield return null;
        }
    }

    /// <summary>
    /// Corrutina que desactiva gradualmente el efecto de slow-motion y restaura los efectos visuales.
    /// </summary>
    IEnumerator StopSlowMo()
    {
        on = false;
        if (OffSoundSource != null) OffSoundSource.Play();

        // This ramp starts at the slowed time scale, so at 0.1 its first scaled steps take ten
        // times as long in real time.
        for (float t = 0f; t < SlowMoDisablingTime; t += Time.deltaTime)
        {
            // Interpolation starts from the configured targets, not from the current values.
            _Bloom.bloomIntensity = Mathf.Lerp(BloomIntensity, 0f, t / SlowMoDisablingTime);
            _MotionBlur.blurAmount = Mathf.Lerp(BlurAmount, 0f, t / SlowMoDisablingTime);
            _Vignette.intensity = Mathf.Lerp(VignetteIntensity, 0f, t / SlowMoDisablingTime);
            AudioListener.volume = Mathf.Lerp(Volume, 1f, t / SlowMoDisablingTime);
            Time.timeScale = Mathf.Lerp(TimeScale, 1f, t / SlowMoDisablingTime);
            yield return null;
        }

        // The loop stops before t reaches the duration, so these lines set the exact resting
        // values.
        _Bloom.bloomIntensity = 0f;
        _MotionBlur.blurAmount = 0f;
        _Vignette.intensity = 0f;
        AudioListener.volume = 1f;
        Time.timeScale = 1f;
    }
}
