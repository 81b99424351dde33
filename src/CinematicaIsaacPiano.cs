/*
 * Runs a cinematic that is loaded as a separate scene. While estadoEvento is 0, verificarEvento
 * finds the EventosMapa and its movAnimRbdy, then calls activarEvento. That loads cinematic 49,
 * switches to cinematic audio, locks movement and disables enemies for duracionEvento seconds.
 * terminarEvento undoes those steps, places the player at pjPosition facing lookRot, closes the
 * CinematicPiano scene, fades in, resets the camera and stores 1 in datosMapas at the indices
 * given by armandoEventoId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicaIsaacPiano : GestorEventos
{
    private float duracionEvento;
    public GestorEscena gc;
    private EventosMapa eventosMapa;
    private movAnimRbdy movPj;
    [SerializeField] private Transform pjPosition;
    [SerializeField] private Transform lookRot;
    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        // Fixed at 103 s and not exposed in the inspector; set in Awake so it is ready before
        // verificarEvento can start the timer.
        duracionEvento = 103;
    }

    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        // Without a GestorEscena nothing starts, so terminarEvento is never reached.
        if (gc != null)
        {            
            gc.gce.cargarCinematica(49);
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
            // eventosMapa and movPj are only found here, so terminarEvento depends on this path
            // having run first.
            eventosMapa = FindObjectOfType<EventosMapa>();
            movPj = eventosMapa.GetComponent<movAnimRbdy>();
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
        movPj.transf.position = pjPosition.position;
        // Both points are flattened to y = 0 so the player only turns around the vertical axis.
        // For example, with the player at (0,2,0) and lookRot at (3,5,4), the facing direction is
        // (3,0,4).
        movPj.transf.rotation = Quaternion.LookRotation(new Vector3(lookRot.position.x, 0, lookRot.position.z) - new Vector3(movPj.transf.position.x, 0, movPj.transf.position.z));//apuntar en la direccion con linea entre dos puntos
        gc.ga.accionSalirCinematica();
        gc.gce.cerrarEscena("CinematicPiano");
        gc.btnInteraccion.fadeCArgarEscena(false, 1.2f);
        gc.movimientosPj.camaraScript.ajusteInicialCamara();
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        // These three numbers index datosMapas; they must be set before terminarEvento writes
        // there.
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }

    public override void interaccionProyectil()
    {

    }
}
