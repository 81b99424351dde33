/*
 * When activated, runs a three-second cutscene that aims the event camera at the main elevator and
 * locks the player's interface and movement, then disables the generator collider and enables the
 * boss-battle trigger. OnTriggerEnter must capture eventosMapa before accionMecanismo runs.
 */
using System.Collections;
using UnityEngine;

public class Generador5 : Mecanismo {

    public Transform ascensorPrincipal, eventsCamPos;
    [SerializeField]
    private BoxCollider eventoBatallaBoss, colGenerador;
    EventosMapa eventosMapa;

    AudioSource audioSource;

    void Awake() {
        audioSource = GetComponent<AudioSource>();
    }

    public override void accionMecanismo() {

        // cdAccion stays true until the coroutine ends, so activations during the cutscene do
        // nothing.
        if (!cdAccion) {
            cdAccion = true;
            StartCoroutine(accionesMecanismos());
        }
    }

    IEnumerator accionesMecanismos() {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.switchEventCam(eventsCamPos.position, ascensorPrincipal.position, 0, false, false);
        audioSource.Play();
        yield return new WaitForSeconds(3);
        colGenerador.enabled = false;
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventoBatallaBoss.enabled = true;
        cdAccion = false;
    }

    void OnTriggerEnter(Collider col) {
        // Only the first Player entry caches EventosMapa; later entries keep it.
        if (col.CompareTag("Player") && eventosMapa == null) {
            eventosMapa = col.GetComponent<EventosMapa>();
        }
    }
}
