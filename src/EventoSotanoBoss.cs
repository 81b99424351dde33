/*
 * Basement cutscene event. Entering the trigger starts the timeline and locks the player's
 * movement and interface for duracionEvento seconds. terminarEvento then stops the timeline, turns
 * off its camera and the boss object, gives control back, and saves 1 in the map cell set by
 * armandoEventoId. When loaded with estadoEvento 1, verificarEvento disables the timeline, the
 * trigger and the boss, so the scene opens in its finished state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class EventoSotanoBoss : GestorEventos
{
    [SerializeField]
    private PlayableDirector timeLine1;
    [SerializeField]
    private float duracionEvento;
    [SerializeField]
    private Camera camaraEvento;
    [SerializeField]
    private GameObject boss;
    private EventosMapa eventosMapa;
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
        // The event ends on this timer, whatever the timeline's progress.
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        timeLine1.enabled = true;
        StartCoroutine(eventoActivo());
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 1)
        {
            timeLine1.enabled = false;
            disparadorEvento.enabled = false;
            boss.SetActive(false);
        }
    }

    public override void terminarEvento()
    {
        timeLine1.enabled = false;
        camaraEvento.enabled = false;
        boss.SetActive(false);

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
            // The trigger is disabled before the event starts, so entering it again cannot run the
            // event a second time.
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            activarEvento();
        }
    }
}
