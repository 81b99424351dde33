/*
 * Plays the forest cinematic and then hands the player Edward's diary. While estadoEvento is 0,
 * verificarEvento calls activarEvento. That finds EventosMapa and its BtnInteraccionAcciones,
 * loads cinematic 37, switches the audio, and locks movement and enemies for duracionEvento (52)
 * seconds. terminarEvento restores them, closes the CinematicBosque scene, fades in, records the
 * event in datosMapas and starts getEdwardDiary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoCinematicaBosque : GestorEventos
{
    private float duracionEvento;
    public GestorEscena gc;
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones itemAcciones;
    [SerializeField] private ItemDocumento itemEvento;
    public int[] temporalIdEvento = new int[3];

    // Awake, not Start: GestorEscena.Start may call verificarEvento (which starts the timer)
    // before this object's Start.
    private void Awake()
    {
        duracionEvento = 52;
    }
    IEnumerator eventoActivo()
    {        
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();

    }
    public override void activarEvento()
    {
        // With no GestorEscena, neither reference is found and the timer never starts, so
        // terminarEvento never runs.
        if(gc != null)
        {
            eventosMapa = FindObjectOfType<EventosMapa>();
            itemAcciones = eventosMapa.GetComponent<BtnInteraccionAcciones>();
            gc.gce.cargarCinematica(37);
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
    }

    public override void terminarEvento()
    {
        eventosMapa.restringirMovimiento(false);
        eventosMapa.offVisualComponentsCinematic(true);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.deshabilitarEnemigos(false);
        gc.ga.accionSalirCinematica();
        gc.gce.cerrarEscena("CinematicBosque");
        itemAcciones.fadeCArgarEscena(false, 1.2f);
        // The event is recorded before the diary coroutine starts, so it does not wait on the 3 s
        // delays.
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
        StartCoroutine(getEdwardDiary());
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

    IEnumerator getEdwardDiary()
    {
        // The diary is given 3 s after the cinematic closes. itemDoc holds itemEvento only from
        // the pickup call until 3 s later, then it is cleared.
        yield return new WaitForSeconds(3.0f);
        itemAcciones.itemDoc = itemEvento;
        itemAcciones.recogerDiarioEdward();
        yield return new WaitForSeconds(3.0f);
        itemAcciones.itemDoc = null;
    }
}
