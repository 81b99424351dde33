/*
 * Runs a character swap cutscene behind a door. While the event is pending and flag [24,3,2] is 1,
 * verificarEvento arms the trigger and turns off puerta1's collider. Entering the trigger caches
 * the player's components and calls activarEvento, which disables the trigger, fades out and locks
 * movement. After 1.55 seconds it starts the 25-second timer and loads cinematic 32.
 * terminarEvento loads scene 30, writes the completion flag and runs yieldTerminarEvento on the
 * player. After 1.95 seconds that coroutine restores audio, movement and visuals and calls
 * setPj(1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EventoIntercambioPj : GestorEventos
{
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;

    private float duracionEvento;

    [SerializeField] private BoxCollider puerta1;
    public GestorCargaEscenas gce;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        // The timer starts when cinematic 32 is requested, so scene 30 is asked for about 1.55 +
        // 25 = 26.55 seconds after the trigger.
        duracionEvento = 25f;
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

    }

    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);

        terminarEvento();

    }

    public override void activarEvento()
    {
        disparadorEvento.enabled = false;
        StartCoroutine(yieldActivarEvento());

    }


    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {

            if (ControlPersistencia.controlPersistencia.datosMapas[24, 3, 2] == 1)
            {
                // With the flag still at 0, neither the trigger nor puerta1 is touched, so both
                // keep their scene settings.
                disparadorEvento.enabled = true;
                puerta1.enabled = false;
            }

        }
    }

    public override void terminarEvento()
    {
        // The new scene is requested before progress is written, in the same call. The rest runs
        // on the player, which outlives this map when scene 30 replaces it.
        gce.cargarNuevaEscena(30);
        eventosMapa.StartCoroutine(yieldTerminarEvento());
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
    /// <summary>
    /// The player entering the trigger (armed by verificarEvento) stores its components and
    /// starts the event.
    /// </summary>
    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {

            eventosMapa = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
            activarEvento();

        }
    }


    private IEnumerator yieldActivarEvento()
    {
        fades.fadeCArgarEscena(true, 1.55f);
        eventosMapa.restringirMovimiento(true);
        yield return new WaitForSeconds(1.55f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(32);
        gce.ge.ga.accionAudioEntrarCinematica();

    }

    private IEnumerator yieldTerminarEvento()
    {
        // Set before the wait, so the flag is already true for the whole 1.95 seconds after scene
        // 30 is requested.
        ControlPersistencia.controlPersistencia.iniciandoPartida = true;
        yield return new WaitForSeconds(1.95f);

        gce.ge.ga.accionSalirCinematica();
        eventosMapa.restringirMovimiento(false);
        eventosMapa.offVisualComponentsCinematic(true);

        // Runs last, after movement and visuals have been restored.
        eventosMapa.GetComponent<movAnimRbdy>().setPj(1);

    }

}
