/*
 * Unlocks and runs the third lift as a camera event. After the player interface is locked, the
 * lift's upper level is marked unlocked and the camera is aimed at the lift while it acts. Once
 * the lift's cdAccion clears, the camera and interface are restored.
 */
using System.Collections;
using UnityEngine;

// Generador que controla el ascensor
public class Generador4 : Mecanismo {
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

        // Set before accionGenerador, so the value is already in place when the lift's action
        // starts.
        ascensor3.nivelSuperiorDesbloqueado = true;

        eventosMapa.switchEventCam(eventsCamPos.position, ascensor3.transform.position, 0f, false, false);

        ascensor3.accionGenerador();

        yield return new WaitUntil(() => ascensor3.cdAccion == false);

        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);

        eventosMapa.deshabilitarInterfazPj(false);

        cdAccion = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && eventosMapa == null)
        {
            eventosMapa  = col.GetComponent<EventosMapa>();
        }
    }
}
