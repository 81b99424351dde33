/*
 * Drives two lifts in turn as a camera-led event. The player interface is locked, and the camera
 * follows the second lift while it runs, then the third lift. The camera and interface are
 * released after both finish. Each lift starts only after the previous one has cleared its
 * cdAccion flag, and both get the player's EventosMapa and movAnimRbdy from the first trigger
 * contact.
 */
using System.Collections;
using UnityEngine;

public class Generador2 : Mecanismo {
    public Ascensor3           ascensor3;
    public AccionesAscensor1y2 ascensor2;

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
        if (!cdAccion)
        {
            cdAccion = true;
            StartCoroutine(accionesMecanismos());
        }
    }

    IEnumerator accionesMecanismos()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.switchEventCam(eventsCamPos.position, ascensor2.transform.position, 0f, false, false);

        ascensor2.accionGenerador();

        // WaitUntil checks once per frame, so the third lift does not start until the second
        // lift's cdAccion is back to false.
        yield return new WaitUntil(() => ascensor2.cdAccion == false);

        eventosMapa.switchEventCam(eventsCamPos.position, ascensor3.transform.position, 5f, false, false);

        ascensor3.accionGenerador();

        yield return new WaitUntil(() => ascensor3.cdAccion == false);

        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);

        eventosMapa.deshabilitarInterfazPj(false);

        cdAccion = false;
    }

    void OnTriggerEnter(Collider col)
    {
        // Only the first player contact is taken, and both lifts it drives get the same references.
        if (col.CompareTag("Player") && eventosMapa == null)
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            movimientos = col.GetComponent<movAnimRbdy>();
            ascensor3.eventosMapa = eventosMapa;
            ascensor3.movimientos = movimientos;
            ascensor2.eventosMapa = eventosMapa;
            ascensor2.movimientos = movimientos;
        }
    }

}
