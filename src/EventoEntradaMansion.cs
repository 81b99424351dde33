/*
 * Plays the mansion entrance cutscene when the scene loads, not from a trigger: verificarEvento
 * starts it whenever estadoEvento is not 1. activarEvento freezes the player and enemies, loads
 * cinematic 11 and starts a 32 second timer. terminarEvento then shows the first enemy, places the
 * player facing it, closes the cinematic scene, fades in, records the event and plays enemy music
 * for 20 seconds before the scene music returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoEntradaMansion : GestorEventos
{
    private float duracionEvento;

    public GestorEscena gc;

    private EventosMapa eventosMapa;

    public Transform posicionPersonaje;

    public GameObject Enemigo1;

    public int[] temporalIdEvento = new int[3];

    // Awake, not Start: GestorEscena.Start may call verificarEvento before this object's Start.
    void Awake()
    {
        // Falls back to a GestorEscena on the same object. If none is found, gc stays null and
        // activarEvento does nothing.
        if (gc == null) { gc = GetComponent<GestorEscena>(); }

        duracionEvento = 32f;
    }

    //coroutine to handle the start of the action
    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    //class for start the action
    public override void activarEvento()
    {
        if (gc != null)
        {
            // The player is looked up in the scene here because no collider provides it for this
            // event.
            eventosMapa = FindObjectOfType<EventosMapa>();
            eventosMapa.restringirMovimiento(true);
            eventosMapa.deshabilitarEnemigos(true);
            gc.gce.cargarCinematica(11);
            gc.ga.accionAudioEntrarCinematica();
            StartCoroutine(eventoActivo());
        }
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        // Any value other than 1, including 0, starts the cutscene.
        if (estadoEvento == 1)
        {
        }
        else
        {
            activarEvento();
        }

    }
    //class to terminator event
    public override void terminarEvento()
    {
        Enemigo1.SetActive(true);
        // The position is set before the LookAt call below, so the facing is measured from the new
        // spot.
        gc.player.transform.position = posicionPersonaje.position;
        gc.ga.accionSalirCinematica();
        eventosMapa.offVisualComponentsCinematic(true);
        gc.player.transform.LookAt(Enemigo1.transform.position);
        gc.gce.cerrarEscena("Cinematica3");
        gc.player.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(false, 1.1f);
        gc.movimientosPj.camaraScript.ajusteInicialCamara();

        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
        
        StartCoroutine(yieldEmemiesMusic());
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarEnemigos(false);
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }

    //class to interaccion with projectile
    public override void interaccionProyectil()
    {


    }

    /// <summary>
    /// Starts the enemy music at once and switches back to the scene music after 20 seconds.
    /// </summary>
    IEnumerator yieldEmemiesMusic() {
        gc.ga.PlayEnemiesMusic();
        yield return new WaitForSeconds(20f);
        gc.ga.PlaySceneMusic();
    }
}
