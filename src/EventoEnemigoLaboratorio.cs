using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short scare. It shows the enemy for 5 s with a sound and the event camera, then hides it and
/// returns control.
/// </summary>
public class EventoEnemigoLaboratorio : GestorEventos
{
    [SerializeField]
    private GameObject enemigo;

    public Transform eventsCamPos;

    private EventosMapa eventosMapa;

    private float duracionEvento;

    private AudioSource audioSource;

    public int[] temporalIdEvento = new int[3];

    void Awake()
    {
        duracionEvento = 5f;
        audioSource = GetComponent<AudioSource>();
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

    //class for start the action
    public override void activarEvento()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        // The camera goes 2 units above the marker. The end call passes the marker itself with
        // true.
        eventosMapa.eventoCamara(eventsCamPos.position + Vector3.up * 2, false);
        enemigo.SetActive(true);
        audioSource.Play();
        StartCoroutine(eventoActivo());
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        // When not done, the trigger keeps its scene setting. When done, it is disabled.
        if (estadoEvento == 0)
        {

        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }

    }

    //class to terminator event
    public override void terminarEvento()
    {
        // The enemy exists only for the scare, so it is hidden again here.
        enemigo.SetActive(false);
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


    //on trigger script
    private void OnTriggerEnter(Collider objColision)
    {
        //verify if contact is with the tag or name and then execute method
        if (objColision.tag == "Player")
        {
            // The trigger is disabled first, so the scare plays once per load.
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();

            activarEvento();
        }
    }
}
