/*
 * Plays an ending sequence across two scene loads. Activation marks this object and the scene
 * loader with PersistirObjeto and loads scene 63. After 1.4 s it starts the cinematic audio and a
 * timer of duracionEvento seconds. When that timer ends, terminarEvento fades, leaves the
 * cinematic audio and loads scene 62.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlternativeEnding : GestorEventos
{
    public EventosMapa personajeTemp;
    public BtnInteraccionAcciones fades;
    [SerializeField] private float duracionEvento;
    [SerializeField] private GestorCargaEscenas gce;

    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        StartCoroutine(yieldActivarEvento());
    }

    public override void verificarEvento()
    {
        
    }

    public override void terminarEvento()
    {
        fades.fadeCArgarEscena(false, 1.6f);
        gce.ge.ga.accionSalirCinematica();
        gce.cargarNuevaEscena(62);
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        
    }

    public override void interaccionProyectil()
    {
        
    }

    IEnumerator yieldActivarEvento()
    {
        gameObject.AddComponent<PersistirObjeto>();
        gce.gameObject.AddComponent<PersistirObjeto>();
        gce.cargarNuevaEscena(63);
        // With duracionEvento set to 10, scene 62 is requested 11.4 s after activarEvento, because
        // this wait comes before the event timer starts.
        yield return new WaitForSeconds(1.4f);
        StartCoroutine(eventoActivo());
        gce.ge.ga.accionAudioEntrarCinematica();
    }
}
