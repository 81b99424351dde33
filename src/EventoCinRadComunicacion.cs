/*
 * Plays a radio communication cutscene when the player enters the trigger. yieldActivarEvento
 * locks movement, shows the subtitle and plays the clip, then waits 4 seconds and starts a fade.
 * After 1.4 more seconds it starts the timer and loads cinematic 43 through gce. terminarEvento
 * runs 26.5 seconds later: it closes the cinematic scene, restores the player's visuals, fades
 * back in, unlocks movement and marks the event done in datosMapas. The player components come
 * from OnTriggerEnter, so activarEvento needs a player to have entered the trigger first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoCinRadComunicacion : GestorEventos
{
    private EventosMapa eventosMapa;

    private BtnInteraccionAcciones fades;

    private AudioSource audioSource;
    [SerializeField] private string subtituloEvento;
    [SerializeField] private AudioClip audioEvento;
    private float duracionEvento;
    public GestorCargaEscenas gce;


    public int[] temporalIdEvento = new int[3];
    private void Awake()
    {
        // The timer starts when cinematic 43 is requested, so the whole event lasts about 4 + 1.4
        // + 26.5 = 31.9 seconds from entering the trigger.
        duracionEvento = 26.50f;
        audioSource = GetComponent<AudioSource>();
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
        StartCoroutine(yieldActivarEvento());

    }


    public override void verificarEvento()
    {
        // State 0 leaves the trigger as the scene has it; only state 1 disables it.
        if (estadoEvento == 0)
        {

        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }
    }

    public override void terminarEvento()
    {
        gce.cerrarEscena("CinematicConductosRadio");

        eventosMapa.offVisualComponentsCinematic(true);

        fades.fadeCArgarEscena(false, 1.6f);


        eventosMapa.restringirMovimiento(false);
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
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();

            activarEvento();

        }
    }


    private IEnumerator yieldActivarEvento()
    {
        eventosMapa.restringirMovimiento(true);

        fades.subtitulos(subtituloEvento);
        audioSource.PlayOneShot(audioEvento);
        yield return new WaitForSeconds(4f);
        fades.fadeCArgarEscena(true, 1.5f);
        // The timer and the cinematic load both start after this wait, in the same frame.
        yield return new WaitForSeconds(1.40f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(43);

    }

}
