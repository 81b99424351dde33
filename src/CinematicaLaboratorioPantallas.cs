/*
 * Runs a timed cutscene when the player walks into the trigger. Entering caches the player's
 * components and starts a sequence that fades the screen, freezes the player and enemies, loads
 * cinematic scene 46 and arms a timer. When the timer ends, terminarEvento moves the player to a
 * set spot, closes the cinematic scene, fades back in and marks the event as done in the
 * persistence array. Every step after entry uses the components cached in OnTriggerEnter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicaLaboratorioPantallas : GestorEventos
{
    private EventosMapa eventosMapa;

    private BtnInteraccionAcciones fades;

    private movAnimRbdy movPj;

    private float duracionEvento;

    public GestorCargaEscenas gce;

    [SerializeField]
    private Transform pjPosition;

    [SerializeField]
    private Transform lookRot;

    public int[] temporalIdEvento = new int[3];

    void Awake()
    {
        // The cutscene length is fixed at 60 seconds here, not set in the Inspector.
        duracionEvento = 60f;

        //check if exist any disparador value, if not by default search the same object script boxn collider
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

    }

    //coroutine to handle the start of the action
    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        StartCoroutine(yieldActivarEvento());
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        // 0 re-arms the trigger and 1 turns it off; any other value leaves the collider as it is.
        if (estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }

    }

    //class to terminator event
    public override void terminarEvento()
    {

        movPj.transf.position = pjPosition.position;
        // The y values are zeroed so the player turns without tilting, e.g. a player at (0,0,0)
        // and lookRot at (3,5,4) gives the direction (3,0,4). This reads the position written on
        // the line above, so the two lines must stay in this order.
        movPj.transf.rotation = Quaternion.LookRotation(new Vector3(lookRot.position.x, 0f, lookRot.position.z) - new Vector3(movPj.transf.position.x,0f,movPj.transf.position.z));

        gce.ge.ga.accionSalirCinematica();
        gce.cerrarEscena("CinematicLaboratorio");
        eventosMapa.offVisualComponentsCinematic(true);
        fades.fadeCArgarEscena(false, 1.6f);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarEnemigos(false);
        gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();


        // Writes 1 at the indices set by armandoEventoId; if that was never called, the indices
        // are 0,0,0.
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

    IEnumerator yieldActivarEvento()
    {
        fades.fadeCArgarEscena(true, 1.5f);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarEnemigos(true);
        // The 1.4 second wait is just under the 1.5 second fade, so the scene loads while the
        // screen is nearly covered.
        yield return new WaitForSeconds(1.4f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(46);
        gce.ge.ga.accionAudioEntrarCinematica();
    }

        //on trigger script
        private void OnTriggerEnter(Collider objColision)
    {
        //verify if contact is with the tag or name and then execute method
        if (objColision.tag == "Player")
        {
            // The trigger is disabled first, so a second entry cannot start the cutscene again.
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
            movPj = objColision.GetComponent<movAnimRbdy>();

            activarEvento();
        }
    }
}
