/*
 * Plays a puzzle-sequence cutscene for a library switch. verificarEvento arms the trigger only
 * while the event is pending and flag [24,3,1] is 1. OnTriggerEnter only caches the player's
 * EventosMapa and BtnInteraccionAcciones without starting anything, so activarEvento needs a
 * player to have entered the trigger first. yieldActivarEvento disables the trigger and the
 * interaction button, plays the sound, fades out and locks movement and enemies. After 1.55
 * seconds it starts the 7-second timer and loads cinematic 26. terminarEvento closes that scene,
 * fades in, frees player and enemies, swaps puerta for puertaEvento and records completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EventoInterruptorBiblioteca : GestorEventos
{

    public GestorCargaEscenas gce;

    public BoxCollider puerta;
    public BoxCollider puertaEvento;

    private EventosMapa personajeTemp;
    private BtnInteraccionAcciones fades;
    [SerializeField] private AudioSource audS;


    private float duracionEvento;

    public int[] temporalIdEvento = new int[3];


    private void Awake()
    {

        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
        // Falls back to this object's AudioSource only when none is set in the Inspector.
        if (audS == null)
        {
            audS = GetComponent<AudioSource>();
        }
        duracionEvento = 7f;
    }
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
        if (estadoEvento == 0)
        {
            // With flag [24,3,1] at 0, the trigger is disabled even though the event is still
            // pending.
            if (ControlPersistencia.controlPersistencia.datosMapas[24, 3, 1] == 1)
            {
                disparadorEvento.enabled = true;
            }
            else
            {
                disparadorEvento.enabled = false;
            }
        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;

        }
    }

    public override void terminarEvento()
    {
        gce.ge.ga.accionSalirCinematica();
        gce.cerrarEscena("SalonAntiguoPuzzleSecuencia");
        personajeTemp.offVisualComponentsCinematic(true);
        fades.fadeCArgarEscena(false, 1.6f);


        personajeTemp.restringirMovimiento(false);
        personajeTemp.deshabilitarEnemigos(false);
        // Swaps which door collider is active: puerta goes off and puertaEvento comes on.
        puerta.enabled = false;
        puertaEvento.enabled = true;
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }
    public override void interaccionProyectil()
    {

    }
    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            personajeTemp = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
        }
    }

    private IEnumerator yieldActivarEvento()
    {
        disparadorEvento.enabled = false;
        audS.Play();
        fades.botonInteraccion.enabled = false;
        fades.fadeCArgarEscena(true, 1.55f);

        personajeTemp.restringirMovimiento(true);
        personajeTemp.deshabilitarEnemigos(true);
        yield return new WaitForSeconds(1.55f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(26);
        gce.ge.ga.accionAudioEntrarCinematica();
    }
}
