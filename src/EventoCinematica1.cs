/*
 * Plays opening cinematic 7 for 48 s with movement locked and the player's canvas hidden. It then
 * restores both, persists the event, sets presentacionInicial to 1 and loads the initial scene.
 * verificarEvento is empty, so activarEvento has to be called from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoCinematica1 : GestorEventos
{
	public AudioSource sonidoEvento;

	private float duracionEvento;

	public GestorCargaEscenas gce;
	public GestorEscenaPrincipal gep;
	private EventosMapa eventosMapa;

	public int[] temporalIdEvento = new int[3];

	private void Awake()
	{
		duracionEvento = 48;
		// gce and gep are read from this same GameObject, replacing any assigned values;
		// eventosMapa is the first EventosMapa found in the scene.
		gce = GetComponent<GestorCargaEscenas>();
		gep = GetComponent<GestorEscenaPrincipal>();
		eventosMapa = FindObjectOfType<EventosMapa>();
	}

	IEnumerator eventoActivo()
	{
		yield return new WaitForSeconds(duracionEvento);
		terminarEvento();
	}

	public override void activarEvento()
	{
		gep.ga.accionAudioEntrarCinematica();
		eventosMapa.restringirMovimiento(true);
		gce.cargarCinematica(7);
		gep.player.GetComponent<BtnInteraccionAcciones>().allCanvas.enabled = false;
		StartCoroutine(eventoActivo());
	}

	public override void verificarEvento()
	{
	}

	public override void interaccionProyectil()
	{
	}

	public override void terminarEvento()
	{
		gep.player.GetComponent<BtnInteraccionAcciones>().allCanvas.enabled = true;
		eventosMapa.restringirMovimiento(false);
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
		ControlPersistencia.controlPersistencia.presentacionInicial = 1;
		gce.cargarEscenaInicial();
	}

	public override void armandoEventoId(int num1, int num2, int num3)
	{
		temporalIdEvento[0] = num1;
		temporalIdEvento[1] = num2;
		temporalIdEvento[2] = num3;
	}
}
