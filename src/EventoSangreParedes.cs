/*
 * Cutscene event that starts when the player enters its trigger. It hides the player's interface,
 * locks movement, swaps the main camera for the timeline and fires the player's crisis animation
 * trigger. After duracionEvento seconds, terminarEvento restores the cameras and control and saves
 * the event as done in the map cell from armandoEventoId. When the saved state is already 1,
 * verificarEvento turns off the timeline and the trigger so the cutscene cannot start again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EventoSangreParedes : GestorEventos
{
    [SerializeField]
    private PlayableDirector timeLine1;
    [SerializeField]
    private float duracionEvento;
    [SerializeField]
    private Camera camaraEvento;
    private EventosMapa eventosMapa;
    private Animator pjAnimator;
    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    IEnumerator eventoActivo()
    {
        // The end time comes only from duracionEvento, not from the timeline's own length.
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.actionCameras.camaraPricipal.enabled = false;
        timeLine1.enabled = true;
        pjAnimator.SetTrigger("crisis");
        StartCoroutine(eventoActivo());
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 1)
        {
            timeLine1.enabled = false;
            disparadorEvento.enabled = false;
        }
    }

    public override void terminarEvento()
    {
        timeLine1.enabled = false;
        camaraEvento.enabled = false;
        eventosMapa.actionCameras.camaraPricipal.enabled = true;

        eventosMapa.deshabilitarInterfazPj(false);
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
            // The trigger is disabled first so the event cannot start twice, and the player's
            // components are cached because activarEvento and terminarEvento both use them.
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            pjAnimator = objColision.GetComponent<movAnimRbdy>().anim;
            activarEvento();
        }
    }

}
