/*
 * Plays an elevator cinematic and then moves on to another scene. OnTriggerEnter disables the
 * trigger and caches the player's EventosMapa and BtnInteraccionAcciones, so it has to run before
 * activarEvento uses them. activarEvento fades out and freezes movement and enemies, then after
 * 1.4 seconds starts a timer and loads cinematic 48. When the timer ends, terminarEvento requests
 * scene 42 and runs the exit steps.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CinematicaAscensor : GestorEventos {

	EventosMapa eventosMapa;
	BtnInteraccionAcciones fades;

	float duracionEvento;

    public GestorCargaEscenas gce;


	private void Awake()
	{
		// Seconds the cinematic runs before terminarEvento fires. The count starts after the
		// 1.4-second fade wait, so it ends about 45.4 seconds after activation.
		duracionEvento = 44f;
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

	public override void activarEvento ()
	{
		StartCoroutine(yieldActivarEvento());
	}

	public override void verificarEvento ()
	{
		
	}

	public override void terminarEvento ()
	{
        gce.cargarNuevaEscena(42);
		StartCoroutine(yieldTerminarEvento());
	}

	public override void armandoEventoId (int num1, int num2, int num3)
	{

	}

	public override void interaccionProyectil ()
	{
		
	}

	IEnumerator yieldActivarEvento ()
	{
		fades.fadeCArgarEscena(true, 1.55f);
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarEnemigos(true);
		yield return new WaitForSeconds(1.4f);
		StartCoroutine(eventoActivo());
        gce.cargarCinematica(48);
        gce.ge.ga.accionAudioEntrarCinematica();
    }

	IEnumerator yieldTerminarEvento ()
	{
		// Set before the wait: scene 42 replaces this map (and stops this coroutine) at once, and
		// its GestorEscena reads the flag to place the player at its start point.
		ControlPersistencia.controlPersistencia.iniciandoPartida = true;
		yield return new WaitForSeconds(1.8f);
		gce.ge.ga.accionSalirCinematica();
		eventosMapa.offVisualComponentsCinematic(true);
	}
	void OnTriggerEnter(Collider objColision)
	{
		if (objColision.tag == "Player")
		{
			disparadorEvento.enabled = false;
			eventosMapa = objColision.GetComponent<EventosMapa>();
			fades = objColision.GetComponent<BtnInteraccionAcciones>();
		}
	}
}
