/*
 * Runs a timed cinematic when estadoEvento is 0. activarEvento loads cinematic 6 through gc,
 * freezes the player and enemies, and starts a coroutine that calls terminarEvento after
 * duracionEvento seconds. terminarEvento lifts those restrictions, closes the "Cinematica1" scene,
 * fades back in and writes 1 into the datosMapas slot set by armandoEventoId. When estadoEvento is
 * not 0, the door collider and grate renderer are switched only if datosMapas[40,3,0] is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicasPresentaciones : GestorEventos
{
	private float duracionEvento;
	public GestorEscena gc;
	private EventosMapa eventosMapa;
	[SerializeField]
	private BoxCollider puerta3;
	[SerializeField]
	private MeshRenderer reja;

	/// <summary>
	/// Indices into datosMapas, filled by armandoEventoId; they must be set before terminarEvento
	/// runs.
	/// </summary>
	public int[] temporalIdEvento = new int[3];

	void Awake()
	{
		// Wait length in seconds before terminarEvento runs; it must cover the whole cinematic
		// loaded as 6. Set in Awake: GestorEscena.Start may call verificarEvento (which starts the
		// timer) before this object's Start.
		duracionEvento = 24.2f;
	}

	IEnumerator eventoActivo()
	{
		yield return new WaitForSeconds(duracionEvento);
		terminarEvento();
	}

	public override void activarEvento()
	{
		// Without gc nothing happens: eventosMapa stays unset and no timer starts, so
		// terminarEvento is never reached.
		if (gc != null)
		{
			eventosMapa = FindObjectOfType<EventosMapa>();
			gc.gce.cargarCinematica(6);
			gc.ga.accionAudioEntrarCinematica();
			eventosMapa.restringirMovimiento(true);
			eventosMapa.deshabilitarEnemigos(true);
			StartCoroutine(eventoActivo());
		}
	}

	public override void verificarEvento()
	{
		//0 = Activo, 1 = Desactivado
		if (estadoEvento == 0)
		{
			activarEvento();
		}
		else if (ControlPersistencia.controlPersistencia.datosMapas[40, 3, 0] == 1)
		{
			puerta3.enabled = true;
			reja.enabled = false;
		}
	}

	public override void terminarEvento()
	{
		eventosMapa.restringirMovimiento(false);
		eventosMapa.offVisualComponentsCinematic(true);
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.deshabilitarEnemigos(false);
		gc.ga.accionSalirCinematica();
		gc.gce.cerrarEscena("Cinematica1");
		gc.player.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(false, 1.2f);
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
}
