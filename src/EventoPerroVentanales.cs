using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Dog-at-the-windows event. It plays a timeline with a cinematic dog, then swaps in the enemy dog,
/// returns control and marks the event done in saved map progress.
/// </summary>
public class EventoPerroVentanales : GestorEventos
{
    [SerializeField]
    private PlayableDirector timeLine1;

    [SerializeField]
    private float duracionEvento;

    [SerializeField]
    private Camera camaraEvento;

    [SerializeField]
    private GameObject perroCinematica;

    [SerializeField]
    private GameObject perroEnemigo;

    private EventosMapa eventosMapa;

    private Animator pjAnimator;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        //check if exist any disparador value, if not by default search the same object script boxn collider
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    //coroutine to handle the start of the action
    IEnumerator eventoActivo()
    {
        // The length is set in the inspector, and the event ends when this wait ends, whatever the
        // timeline's own length is.
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    //class for start the action
    public override void activarEvento()
    {
        perroCinematica.SetActive(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        timeLine1.enabled = true;
        StartCoroutine(eventoActivo());
        // This runs alongside the timed end, so the player's scare trigger fires one second into
        // the event.
        StartCoroutine(animacionEdward());
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        // On a load where the event is already done (1), the trigger, the timeline and the
        // cinematic dog all stay off.
        if (estadoEvento == 1)
        {
            timeLine1.enabled = false;
            disparadorEvento.enabled = false;
            perroCinematica.SetActive(false);
        }

    }
    //class to terminator event
    public override void terminarEvento()
    {

        timeLine1.enabled = false;
        camaraEvento.enabled = false;
        perroCinematica.SetActive(false);
        // The cinematic dog is hidden and the enemy dog shown in the same step, so control returns
        // with only the enemy present.
        perroEnemigo.SetActive(true);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);

        // armandoEventoId must have set all three indices before this runs.
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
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

    IEnumerator animacionEdward()
    {
        yield return new WaitForSeconds(1f);
        pjAnimator.SetTrigger("asustado2");
    }

    //on trigger script
    private void OnTriggerEnter(Collider objColision)
    {
        //verify if contact is with the tag or name and then execute method
        if (objColision.tag == "Player")
        {
            // The trigger is disabled first, so re-entering the zone during the event cannot start
            // it twice.
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            pjAnimator = objColision.GetComponent<movAnimRbdy>().anim;

            activarEvento();
        }
    }
}
