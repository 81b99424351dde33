/*
 * Drives a scripted scene that is chosen at load time by verificarEvento, with no trigger of its
 * own. If estadoEvento is 1, the timeline starts 4.5 seconds in. Otherwise, when persistence slot
 * [13,2,0] is 1, both characters are shown, the timeline runs, and activarEvento freezes the
 * player, moves the camera and plays a scared animation. After duracionEvento seconds,
 * terminarEvento hands control back and records the event. If the slot is not 1, both characters
 * are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class PrisionerKillMan : GestorEventos
{
    [SerializeField]
    private PlayableDirector timeLine1;

    [SerializeField]
    private Transform eventsCamPos;

    [SerializeField]
    private float duracionEvento;

    [SerializeField]
    private GameObject prisionero;

    [SerializeField]
    private GameObject hombre;


    private EventosMapa eventosMapa;

    private Animator pjAnimator;

    public int[] temporalIdEvento = new int[3];

    
    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    //class for start the action
    public override void activarEvento()
    {
        // Both references are found in the scene because no collider supplies them;
        // FindObjectOfType returns the first active instance it finds.
        eventosMapa = FindObjectOfType<EventosMapa>();
        pjAnimator = FindObjectOfType<movAnimRbdy>().anim;

        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.eventoCamara(eventsCamPos.position, false);
        // The player's Animator must define a trigger parameter named "asustado2".
        pjAnimator.SetTrigger("asustado2");
        StartCoroutine(eventoActivo());
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        if (estadoEvento == 1)
        {
            // initialTime is set before the director is enabled, so playback begins 4.5 seconds
            // in.
            timeLine1.initialTime = 4.5;
            timeLine1.enabled = true;
        }
        else if(ControlPersistencia.controlPersistencia.datosMapas[13,2,0] == 1)
        {
            prisionero.SetActive(true);
            hombre.SetActive(true);
            timeLine1.enabled = true;
            activarEvento();
        }
        else
        {
            prisionero.SetActive(false);
            hombre.SetActive(false);
        }


    }
    //class to terminator event
    public override void terminarEvento()
    {

        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.eventoCamara(eventsCamPos.position, true);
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
}
