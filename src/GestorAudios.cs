/*
 * Switches music between scene, map-event, danger and enemy states. Each call moves the mixer to a
 * snapshot over a fixed time and plays or stops child AudioSources by index, sometimes after a
 * coroutine delay. By use, index 0 is scene music, 1 map-event, 2 danger and 3 enemy music; stops
 * of index 3 check the length first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class GestorAudios : MonoBehaviour
{
    public AudioMixerSnapshot juegoNormal;
    public AudioMixerSnapshot cinematica;
    public AudioMixerSnapshot eventsMusicMap;
    public AudioMixerSnapshot dangerActivation;
    public AudioMixerSnapshot enemiesMusic;

    [SerializeField]
    private AudioSource[] asMusicaAmbientacion=new AudioSource[tamActualVectorMusicaAmbiente];

    private const float tiempoTransicionMusicalTensa = 4f;
    private const float tiempoTransicionMusicalSuave = 2f;
    private const float tiempoDangerActivation = 1f;
    private const float tiempoEspera = 1f;
    private const float tiempoEsperaActivacionMusMapa = 2f;
    private const float tiempomusicaEnemiga = 3f;
    private const float tiempoMusicaEventosMapa = 0.5f;
    private const int tamActualVectorMusicaAmbiente = 3;

    private void Awake()
    {                
        // Sources come in hierarchy order, which fixes the track each index refers to.
        asMusicaAmbientacion = GetComponentsInChildren<AudioSource>();
        // Runs in Awake, so the juegoNormal snapshot and the child sources must already exist:
        // at least three, since the other tracks are stopped two seconds later.
        PlaySceneMusic();
    }

    public void accionAudioEntrarCinematica()
    {
        cinematica.TransitionTo(tiempoTransicionMusicalTensa);
    }

    public void accionSalirCinematica()
    {
        juegoNormal.TransitionTo(tiempoTransicionMusicalSuave);
    }

    public void PlayDangerMusic()
    {
        // A scene-music stop still pending would cut the danger track.
        StopAllCoroutines();
        dangerActivation.TransitionTo(tiempoDangerActivation);
        // The danger track starts at once while the snapshot blends over 1 s; the other tracks
        // stop only after that second.
        asMusicaAmbientacion[2].Play();
        StartCoroutine(yieldPlayDangerMusic());      
    }
    IEnumerator yieldPlayDangerMusic()
    {
        yield return new WaitForSeconds(tiempoEspera);
        asMusicaAmbientacion[0].Stop();
        asMusicaAmbientacion[1].Stop();
        if (asMusicaAmbientacion.Length > tamActualVectorMusicaAmbiente)
        {
            asMusicaAmbientacion[3].Stop();
        }
    }

    public void PlaySceneMusic()
    {
        juegoNormal.TransitionTo(tiempoTransicionMusicalSuave);
        asMusicaAmbientacion[0].Play();
        StartCoroutine(yieldPlaySceneMusic());
    }

    IEnumerator yieldPlaySceneMusic()
    {
        // The 2 s wait matches the 2 s snapshot blend, so the other tracks stop as the blend ends.
        yield return new WaitForSeconds(tiempoEsperaActivacionMusMapa);
        if (asMusicaAmbientacion.Length > tamActualVectorMusicaAmbiente)
        {
            asMusicaAmbientacion[3].Stop();
        }
        asMusicaAmbientacion[2].Stop();
        asMusicaAmbientacion[1].Stop();
    }

    public void PlayEnemiesMusic()
    {
        enemiesMusic.TransitionTo(tiempomusicaEnemiga);
        // Swaps danger for enemy music at once, with no delay, while the snapshot blends over 3 s.
        asMusicaAmbientacion[2].Stop();
        asMusicaAmbientacion[3].Play();
    }

    public void PlayEventsMusicMap()
    {
        eventsMusicMap.TransitionTo(tiempoMusicaEventosMapa);
        asMusicaAmbientacion[0].Stop();
        asMusicaAmbientacion[1].Play();
    }
}
