/*
 * Frightens the player with doors that are suddenly open when the trigger is entered.
 * activarEvento starts yieldAbrirPuerta, locks interface, movement and enemies, plays the sound
 * and fires the player's asustado animation trigger. The coroutine disables the timeLine director
 * and snaps both doors open. After 2 seconds terminarEvento frees the player, removes the door
 * colliders and records completion. When the event is already done, verificarEvento applies the
 * same open pose and collider state without the scare.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EventoPuertaAnimacion : GestorEventos
{
    [SerializeField] private Transform puertaIzquierda;
    [SerializeField] private Transform puertaDerecha;
    [SerializeField] private BoxCollider colPuertaIzq;
    [SerializeField] private BoxCollider colPuertaDer;
    [SerializeField] private PlayableDirector timeLine;


    private EventosMapa personajeTemp;
    private AudioSource audioSource;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

    }
    public override void activarEvento()
    {

        // A coroutine runs up to its first yield immediately, so the doors are already open before
        // the locks below are applied, all in the same frame.
        StartCoroutine(yieldAbrirPuerta());
        personajeTemp.deshabilitarInterfazPj(true);
        personajeTemp.restringirMovimiento(true);
        personajeTemp.deshabilitarEnemigos(true);

        audioSource.Play();
        personajeTemp.GetComponent<movAnimRbdy>().anim.SetTrigger("asustado");

    }


    public override void verificarEvento()
    {
        // State 0 leaves doors, timeline and trigger as placed in the scene; state 1 rebuilds the
        // finished state.
        if (estadoEvento == 0)
        {

        }
        else if (estadoEvento == 1)
        {

            timeLine.enabled = false;
            disparadorEvento.enabled = false;
            // Open pose: left door at 270 and right door at 90 degrees of local y, with x and z
            // kept.
            puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 270, puertaIzquierda.localEulerAngles.z);
            puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 90, puertaDerecha.localEulerAngles.z);
            colPuertaDer.enabled = false;
            colPuertaIzq.enabled = false;

        }
    }

    public override void terminarEvento()
    {
        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.deshabilitarEnemigos(false);
        // The colliders stay on during the 2-second scare and only go off here, so the doorway
        // stays blocked until the player is released.
        colPuertaDer.enabled = false;
        colPuertaIzq.enabled = false;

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
            disparadorEvento.enabled = false;
            personajeTemp = objColision.GetComponent<EventosMapa>();
            activarEvento();
        }
    }

    private IEnumerator yieldAbrirPuerta()
    {
        timeLine.enabled = false;
        puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 270, puertaIzquierda.localEulerAngles.z);
        puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 90, puertaDerecha.localEulerAngles.z);

        yield return new WaitForSeconds(2f);

        terminarEvento();
    }

}
