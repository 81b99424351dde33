/*
 * Plays the second platform and then the third lift as a chained event. The interface is locked,
 * and the camera is aimed at each target while it runs, with each step waiting on that target's
 * cdAccion. The camera and interface are then released. Only EventosMapa is taken from the player
 * here, and it is handed to the platform's Plataformas component but not to the lift.
 */
using System.Collections;
using UnityEngine;

public class Generador3 : Mecanismo {
    public Mecanismo           plataforma2;
    public Ascensor3           ascensor3;

    public Transform  eventsCamPos;

    private EventosMapa eventosMapa;

    private AudioSource  audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public override void accionMecanismo()
    {
        if (!cdAccion)
        {
            cdAccion = true;
            StartCoroutine(accionesMecanismos());
        }
    }

    IEnumerator accionesMecanismos()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.switchEventCam(eventsCamPos.position, plataforma2.transform.position, 0f, false, false);

        plataforma2.accionMecanismo();

        yield return new WaitUntil(() => plataforma2.cdAccion == false);

        eventosMapa.switchEventCam(eventsCamPos.position, ascensor3.transform.position, 5f, false, false);

        ascensor3.accionGenerador();

        yield return new WaitUntil(() => ascensor3.cdAccion == false);

        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);

        eventosMapa.deshabilitarInterfazPj(false);

        // Clearing the flag last means accionMecanismo can restart the sequence only after the
        // whole event, including the camera restore, has ended.
        cdAccion = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && eventosMapa == null)
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            plataforma2.GetComponent<Plataformas>().eventosMapa = eventosMapa;
        }
    }
}
