/*
 * Plays a short cutscene and then chains to the next one. activarEvento asks gce to load cinematic
 * 35 and starts a five-second timer; when it ends, terminarEvento closes the
 * "GranPasilloSecuenciaReja" scene and activates cinematicaPolicia. A separate coroutine restores
 * the player's camera once the scene count is two. That coroutine reads the player component
 * cached in OnTriggerEnter, so the player must have touched this trigger first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CinematicaGpasilloReja : GestorEventos
{
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    private float duracionEvento1;
    public GestorCargaEscenas gce;
    public EventoCinematicaReliquias cinematicaPolicia;

    private void Awake()
    {
        duracionEvento1 = 5;
    }

    private IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento1);
        terminarEvento();
    }

    public override void activarEvento()
    {
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(35);
        gce.ge.ga.accionAudioEntrarCinematica();
        StartCoroutine(offEventsCam());
    }

    public override void verificarEvento() { }

    public override void terminarEvento()
    {
        gce.cerrarEscena("GranPasilloSecuenciaReja");
        cinematicaPolicia.activarEvento();
    }

    public override void armandoEventoId(int num1, int num2, int num3) { }

    public override void interaccionProyectil() { }

    private IEnumerator offEventsCam()
    {
        // Polls every frame and continues only when the scene count is exactly two.
        yield return new WaitUntil(() => { return SceneManager.sceneCount == 2; });
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 5f, false, true);
        eventosMapa.offVisualComponentsCinematic(false);
    }

    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            eventosMapa = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
        }
    }
}
