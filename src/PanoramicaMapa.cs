/*
 * Shows a panoramic timeline when the player enters its trigger. OnTriggerEnter caches EventosMapa
 * and BtnInteraccionAcciones from the player, runs activarEvento and disables the trigger.
 * activarEvento fades, hides the UI and the player, locks movement, disables enemies, turns off
 * the main camera and shows the event canvas and timeline. After duracionEvento seconds,
 * terminarEvento reverses each step, hides edwardEvento and stores 1 in datosMapas.
 * verificarEvento disables the trigger when estadoEvento is 1, so a finished panorama does not
 * replay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class PanoramicaMapa : GestorEventos
{
    [SerializeField] private PlayableDirector timeLine1;
    [SerializeField] private float duracionEvento;
    [SerializeField] private Camera camaraEvento;
    [SerializeField] private GameObject edwardEvento;
    [SerializeField] private Canvas canvasEvento;
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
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
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        // fades and eventosMapa come from the player in OnTriggerEnter, so activarEvento cannot
        // run before the player has entered.
        fades.fadeCArgarEscena(false, 1.2f);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.invisiblePj(true);
        canvasEvento.enabled = true;
        eventosMapa.actionCameras.camaraPricipal.enabled = false;
        timeLine1.enabled = true;
        StartCoroutine(eventoActivo());
    }

    public override void verificarEvento()
    {
        if(estadoEvento == 1)
        {
            // Any other estadoEvento leaves the trigger armed.
            disparadorEvento.enabled = false;
        }
        else
        {
            //nada
        }
    }

    public override void terminarEvento()
    {
        timeLine1.enabled = false;
        camaraEvento.enabled = false;
        eventosMapa.actionCameras.camaraPricipal.enabled = true;
        canvasEvento.enabled = false;
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarEnemigos(false);
        // edwardEvento stays hidden once the panorama has played.
        edwardEvento.SetActive(false);
        eventosMapa.invisiblePj(false);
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

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            fades = col.GetComponent<BtnInteraccionAcciones>();
            activarEvento();           
            disparadorEvento.enabled = false;
        }
    }
}
