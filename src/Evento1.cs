/*
 * Runs a short scripted scene when the player enters the trigger. On entry the player's interface
 * and movement are locked, the camera is aimed at puntoMirarCamara, objSara is shown and set
 * moving, and the first clip plays. After duracionEvento seconds, eventoActivo calls
 * terminarEvento. That call hides objSara, frees the player and camera, plays the second clip,
 * shows the subtitle and writes 1 into datosMapas at the id stored by armandoEventoId.
 * OnTriggerEnter caches the player's EventosMapa and BtnInteraccionAcciones, so terminarEvento
 * relies on a player having entered first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evento1 : GestorEventos
{
    public MovimientoSaraSombra objSara;
    public Transform puntoMirarCamara;

    private EventosMapa personajeTemp;
    private BtnInteraccionAcciones interaccionAcciones;

    public float duracionEvento;
    [SerializeField] private string subtituloEvento;

    [SerializeField] private AudioClip[] audiosEvento;
    public AudioSource audioSource;

    public int[] temporalIdEvento = new int[3];


    private void Awake()
    {
        // Awake sets this, so it overrides any Inspector value on this public field; the event
        // always ends 3.5 seconds after activation.
        duracionEvento = 3.5f;
        audioSource = GetComponent<AudioSource>();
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
        //activar objeto

        objSara.gameObject.SetActive(true);
        objSara.activarMovimiento = true;
        // audiosEvento needs at least two clips: index 0 plays here and index 1 in terminarEvento.
        audioSource.PlayOneShot(audiosEvento[0]);

        //iniciarProcesodeEvento
        StartCoroutine(eventoActivo());

    }

    public override void verificarEvento()
    {
        // State 0 re-arms the trigger and shows objSara; state 1 only disables the trigger so the
        // event cannot start again.
        if (estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
            objSara.gameObject.SetActive(true);
        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }

    }

    public override void terminarEvento()
    {
        //desactivar objeto
        objSara.gameObject.SetActive(false);

        //estadosCamaraDuranteEvento
        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.eventoCamara(puntoMirarCamara.position, true);
        audioSource.PlayOneShot(audiosEvento[1]);
        interaccionAcciones.subtitulos(subtituloEvento);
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
            // Disabled before anything else, so a second enter during the scene cannot start
            // another run.
            disparadorEvento.enabled = false;
            personajeTemp = objColision.GetComponent<EventosMapa>();
            interaccionAcciones = objColision.GetComponent<BtnInteraccionAcciones>();
            personajeTemp.deshabilitarInterfazPj(true);
            personajeTemp.restringirMovimiento(true);
            personajeTemp.eventoCamara(puntoMirarCamara.position, false);
            activarEvento();
        }
    }

}
