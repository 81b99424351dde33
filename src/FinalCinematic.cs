/*
 * Plays closing cinematic 61 and picks the ending. personajeTemp and fades are public and must be
 * set before activarEvento, which fades out, cancels aiming after 1.4 s, locks control, loads the
 * cinematic and starts the timer. terminarEvento counts estadoLibros entries equal to 1. With 14
 * or more it hands both references to finalAlternativo and activates it; otherwise it loads scene
 * 62 and exits cinematic audio 1.8 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalCinematic : GestorEventos
{
	public EventosMapa personajeTemp;
	public BtnInteraccionAcciones fades;
	private movAnimRbdy movimientos;

	[SerializeField]
	private float duracionEvento;

	[SerializeField]
	private GestorCargaEscenas gce;

	[SerializeField]
	private AlternativeEnding finalAlternativo;

	IEnumerator eventoActivo()
	{
		yield return new WaitForSeconds(duracionEvento);
		terminarEvento();
	}

	public override void activarEvento()
	{
		StartCoroutine(yieldActivarEvento());
	}

	public override void verificarEvento()
	{
	}

	public override void terminarEvento()
	{
		personajeTemp.deshabilitarInterfazPj(true);
		movimientos.rbody.isKinematic = true;
		int cont = 0;
		for (int i = 0; i < ControlPersistencia.controlPersistencia.estadoLibros.Length; i++)
		{
			if (ControlPersistencia.controlPersistencia.estadoLibros[i] == 1)
			{
				cont++;
			}
		}
		// For example, 14 books at 1 choose the alternative ending, while 13 load scene 62.
		if (cont >= 14)
		{
			personajeTemp.offVisualComponentsCinematic(true);
			finalAlternativo.personajeTemp = personajeTemp;
			finalAlternativo.fades = fades;
			finalAlternativo.activarEvento();
		}
		else
		{
			gce.cargarNuevaEscena(62);
			StartCoroutine(yieldSceneMusic());
		}
	}

	/// <summary>
	/// Empty, so this event writes no datosMapas slot.
	/// </summary>
	public override void armandoEventoId(int num1, int num2, int num3)
	{
	}

	public override void interaccionProyectil()
	{
	}

	IEnumerator yieldSceneMusic()
	{
		yield return new WaitForSeconds(1.8f);
		gce.ge.ga.accionSalirCinematica();
	}

	IEnumerator yieldActivarEvento()
	{
		fades.fadeCArgarEscena(true, 1.5f);
		personajeTemp.moverEnemigosNoAtacar(true);
		movimientos = personajeTemp.GetComponent<movAnimRbdy>();
		yield return new WaitForSeconds(1.4f);
		personajeTemp.restringirMovimiento(true);
		personajeTemp.deshabilitarEnemigos(true);
		// Clears the aiming state and its UI so the player does not stay aiming through the
		// cinematic.
		if (movimientos.apuntando)
		{
			movimientos.apuntando = false;
			movimientos.anim.SetBool("apuntando", false);
			movimientos.botonDisparar.enabled = false;
			movimientos.textoMunicion.enabled = false;
			movimientos.crossbowSight.enabled = false;
		}
		StartCoroutine(eventoActivo());
		gce.cargarCinematica(61);
		gce.ge.ga.accionAudioEntrarCinematica();
	}
}
