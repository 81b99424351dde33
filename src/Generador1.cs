/*
 * Runs a scripted event in two steps. It locks the player interface, aims the event camera at the
 * platform and runs it, then does the same for the lift once the platform finishes, and restores
 * the camera and interface at the end. The player's EventosMapa and movAnimRbdy, taken on the
 * first trigger contact, are passed to the lift, and EventosMapa is also passed to the platform.
 */
using System.Collections;
using UnityEngine;

public class Generador1 : Mecanismo {
    public Mecanismo  plataforma;
    public AccionesAscensor1y2 ascensor;

    public Transform  eventsCamPos;

    private EventosMapa eventosMapa;

    private movAnimRbdy  movimientos;

    private AudioSource  audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public override void accionMecanismo()
    {
        // cdAccion stays true for the whole coroutine, so calls that arrive while a sequence is
        // running are ignored.
        if (!cdAccion)
        {
            cdAccion = true;
            StartCoroutine(accionesMecanismos());
        }
    }

    IEnumerator accionesMecanismos()
    {
        // OnTriggerEnter must have run first, because eventosMapa is only assigned there.
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.switchEventCam(eventsCamPos.position, plataforma.transform.position, 0f, false, false);

        plataforma.accionMecanismo();

        yield return new WaitUntil(() => plataforma.cdAccion == false);

        eventosMapa.switchEventCam(eventsCamPos.position, ascensor.transform.position, 5f, false, false);

        ascensor.accionGenerador();

        yield return new WaitUntil(() => ascensor.cdAccion == false);

        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);

        eventosMapa.deshabilitarInterfazPj(false);

        cdAccion = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player")  && eventosMapa == null)
        {
            eventosMapa  = col.GetComponent<EventosMapa>();
            movimientos  = col.GetComponent<movAnimRbdy>();
            ascensor.eventosMapa = eventosMapa;
            ascensor.movimientos = movimientos;
            plataforma.GetComponent<Plataformas>().eventosMapa = eventosMapa;
        }
    }
}
