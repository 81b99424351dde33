/*
 * Plays a short camera moment when the player enters the trigger. The clip and subtitle start,
 * interface and movement are locked and the camera is aimed at puntoMirarCamara. After 3.5 seconds
 * yieldActivarEvento frees the player and camera and writes 1 into datosMapas at the id set by
 * armandoEventoId. The whole sequence lives in that coroutine, which is why terminarEvento is
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WthIsThisPlacePendulos : GestorEventos
{

    private EventosMapa personajeTemp;
    private BtnInteraccionAcciones interaccionAcciones;

    [SerializeField] private string subtituloEvento;

    [SerializeField] private AudioClip audioEvento;
    [SerializeField] private Transform puntoMirarCamara;

    [SerializeField] private AudioSource audioSource;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

    }

    public override void activarEvento()
    {
        StartCoroutine(yieldActivarEvento());

    }


    public override void verificarEvento()
    {
        // Only state 1 disables the trigger; otherwise it keeps its scene setting.
        if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }
    }

    public override void terminarEvento()
    {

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
            interaccionAcciones = objColision.GetComponent<BtnInteraccionAcciones>();
            activarEvento();
        }
    }

    private IEnumerator yieldActivarEvento()
    {

        audioSource.PlayOneShot(audioEvento);
        interaccionAcciones.subtitulos(subtituloEvento);
        personajeTemp.deshabilitarInterfazPj(true);
        personajeTemp.restringirMovimiento(true);
        // false is passed on entry and true after the wait, the same pairing Evento1 uses to start
        // and end its camera event.
        personajeTemp.eventoCamara(puntoMirarCamara.position, false);

        yield return new WaitForSeconds(3.5f);

        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.eventoCamara(puntoMirarCamara.position, true);
        // Completion is recorded only if the coroutine gets here; disabling this object during the
        // 3.5 seconds stops it first.
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;

    }

}
