/*
 * Runs a timeline event when the player walks into a trigger. OnTriggerEnter disables the trigger
 * so the event fires once, then caches the player's EventosMapa and calls activarEvento. That
 * hides the player UI, locks movement, moves the camera to eventsCamPos, enables the timeline and
 * plays the optional sound. After duracionEvento seconds, terminarEvento restores UI, movement and
 * camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class BosqueAparicion1 : GestorEventos
{
    public PlayableDirector timeLine1;
    public Transform eventsCamPos;
    private EventosMapa eventosMapa;
    private AudioSource audioSource;
    public float duracionEvento;
    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // A trigger assigned in the inspector is kept; otherwise the BoxCollider on this object is
        // used.
        if(disparadorEvento == null)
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
        // eventosMapa is only set in OnTriggerEnter, so activarEvento must run after the player
        // has entered.
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.eventoCamara(eventsCamPos.position, false);
        timeLine1.enabled = true;
        // The AudioSource is optional; without one the sound step is skipped.
        if (audioSource)
        {
            audioSource.Play();
        }      
        StartCoroutine(eventoActivo());
    }

    public override void verificarEvento()
    {
        
    }

    public override void terminarEvento()
    {
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.eventoCamara(eventsCamPos.position, true);
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
    }

    public override void interaccionProyectil()
    {
        
    }

    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            // The trigger is disabled before the event starts, so a second entry cannot restart
            // it.
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent < EventosMapa > ();
            activarEvento();
        }
    }
}
