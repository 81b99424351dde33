/*
 * Plays the relic cutscene and then returns control to the player in a new scene. activarEvento
 * fades the screen through the player's BtnInteraccionAcciones, starts a 28-second timer, loads
 * cinematic 36 and plays the enter-cinematic audio. When the timer ends, terminarEvento asks gce
 * to load scene 25. It then starts yieldTerminarEvento on the player's EventosMapa, which sets
 * iniciandoPartida, waits 1.8 seconds, and then restores the player's movement, interface,
 * visibility and visuals and calls setPj(0).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventoCinematicaReliquias : GestorEventos
{
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    private float duracionEvento1;
    public GestorCargaEscenas gce;

    private void Awake()
    {
        duracionEvento1 = 28;
    }

    private IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento1);
        terminarEvento();
    }

    public override void activarEvento()
    {
        // fades is only set once the player has entered this object's trigger, so that contact
        // must come before activation.
        fades.fadeCArgarEscena(true,1.55f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(36);
        gce.ge.ga.accionAudioEntrarCinematica();
    }

    public override void verificarEvento() { }

    public override void terminarEvento()
    {
        gce.cargarNuevaEscena(25);        
        // Runs on the player, which outlives this map when scene 25 replaces it.
        eventosMapa.StartCoroutine(yieldTerminarEvento());
    }

    public override void armandoEventoId(int num1, int num2, int num3) { }

    public override void interaccionProyectil() { }

    private IEnumerator yieldTerminarEvento()
    {
        ControlPersistencia.controlPersistencia.iniciandoPartida = true;
        // The player's state is restored only after this 1.8-second delay, counted from the call
        // to load scene 25.
        yield return new WaitForSeconds(1.8f);
        gce.ge.ga.accionSalirCinematica();
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.invisiblePj(false);
        eventosMapa.offVisualComponentsCinematic(true);
        eventosMapa.GetComponent<movAnimRbdy>().setPj(0);
    }

    private void OnTriggerEnter(Collider objColision)
    {
        if(objColision.tag == "Player")
        {
            eventosMapa = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
        }
    }
}
