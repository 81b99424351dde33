/*
 * Plays a cutscene as soon as verificarEvento finds the event pending, with no trigger involved.
 * The same method also sets cabinet, item and door colliders from other saved flags. activarEvento
 * acts only when gc is assigned: it finds the scene's EventosMapa, loads cinematic 38, locks
 * movement and disables enemies, and eventoActivo ends it after 34.5 seconds. terminarEvento
 * undoes those locks, closes the cinematic scene, fades in on gc.player and marks this event in
 * datosMapas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoCinematicaSalonAntiguo : GestorEventos
{
    private float duracionEvento;
    public GestorEscena gc;



    [SerializeField] private GameObject compuertaArmario;

    [SerializeField] private BoxCollider colItem;

    [SerializeField] private BoxCollider puerta3;
    [SerializeField] private BoxCollider puerta3Bloqueada;

    [SerializeField] private BoxCollider puerta2;
    [SerializeField] private BoxCollider puerta2Bloqueada;

    private EventosMapa eventosMapa;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        duracionEvento = 34.5f;
    }

    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        // With gc unset nothing happens: eventosMapa stays null and the timer never starts, so
        // terminarEvento is not reached from here.
        if (gc != null)
        {
            eventosMapa = FindObjectOfType<EventosMapa>();
            gc.gce.cargarCinematica(38);
            gc.ga.accionAudioEntrarCinematica();
            eventosMapa.restringirMovimiento(true);
            eventosMapa.deshabilitarEnemigos(true);
            StartCoroutine(eventoActivo());
        }
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {
            activarEvento();
        }
        else
        {

        }

        // This runs whatever estadoEvento is. Flag [24,3,2] opens the cabinet: the item collider
        // and door 2 become usable while door 3 stays blocked. If [32,2,0] is also 1, door 3 opens
        // too. With [24,3,2] at 0 nothing here changes, even when [32,2,0] is 1.
        if (ControlPersistencia.controlPersistencia.datosMapas[24, 3, 2] == 1)
        {
            compuertaArmario.SetActive(false);
            colItem.enabled = true;
            puerta2.enabled = true;
            puerta2Bloqueada.enabled = false;
            puerta3.enabled = false;
            puerta3Bloqueada.enabled = true;

            if (ControlPersistencia.controlPersistencia.datosMapas[32, 2, 0] == 1)
            {
                puerta3.enabled = true;
                puerta3Bloqueada.enabled = false;
            }
        }
    }

    public override void terminarEvento()
    {
        //estadosCamaraDuranteEvento

        eventosMapa.restringirMovimiento(false);
        eventosMapa.offVisualComponentsCinematic(true);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.deshabilitarEnemigos(false);
        gc.ga.accionSalirCinematica();
        gc.gce.cerrarEscena("CinematicSalonAntiguoPolicia");
        gc.player.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(false, 1.2f);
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

}
