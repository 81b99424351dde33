/*
 * Plays cinematic 22 when the player enters the trigger. A 1.5 s fade starts and movement and
 * enemies are locked; after 1.45 s the cinematic loads and a duracionEvento (27 s) timer starts.
 * terminarEvento closes "CinematicBruja", places the player at pjPosition facing bruja, resets the
 * camera, fades back in, restores control, shows bruja and persists completion. It also plays
 * enemy music for 15 s before scene music returns. personajeTemp and fades are set only by
 * OnTriggerEnter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoBrujaCinematic : GestorEventos
{
	private EventosMapa personajeTemp;
	private BtnInteraccionAcciones fades;

	private float duracionEvento;

	public GestorCargaEscenas gce;
	public GameObject bruja;
	public Transform pjPosition;

	public int[] temporalIdEvento = new int[3];

	private void Awake()
	{
		duracionEvento = 27;
		if (disparadorEvento == null)
		{
			disparadorEvento = GetComponent<BoxCollider>();
		}
		if (pjPosition == null)
		{
			// Without an assigned target, the first child marks where the player stands after the
			// cinematic.
			pjPosition = transform.GetChild(0);
		}
	}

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
		//0 activado, 1 desactivado;
		if (estadoEvento == 0)
		{
			disparadorEvento.enabled = true;
		}
		else if (estadoEvento == 1)
		{
			disparadorEvento.enabled = false;
			bruja.SetActive(true);
		}
	}

	public override void terminarEvento()
	{
		gce.ge.ga.accionSalirCinematica();
		StartCoroutine(yieldEmemiesMusic());
		personajeTemp.transform.position = pjPosition.position;
		// Y is zeroed on both points so the player only turns around the vertical axis; for
		// example, bruja at (5,3,0) and the player at (0,0,0) give direction (5,0,0), facing +x.
		personajeTemp.transform.rotation = Quaternion.LookRotation(new Vector3(bruja.transform.position.x, 0, bruja.transform.position.z) - new Vector3(personajeTemp.transform.position.x, 0, personajeTemp.transform.position.z));
		personajeTemp.GetComponent<movAnimRbdy>().camaraScript.ajusteInicialCamara();
		gce.cerrarEscena("CinematicBruja");
		personajeTemp.offVisualComponentsCinematic(true);
		fades.fadeCArgarEscena(false, 1.6f);
		personajeTemp.restringirMovimiento(false);
		personajeTemp.deshabilitarEnemigos(false);
		bruja.SetActive(true);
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

	IEnumerator yieldActivarEvento()
	{
		fades.fadeCArgarEscena(true, 1.5f);
		personajeTemp.restringirMovimiento(true);
		personajeTemp.deshabilitarEnemigos(true);
		// Loads just before the 1.5 s fade ends; the 27 s timer counts from here, not from the
		// trigger.
		yield return new WaitForSeconds(1.45f);
		StartCoroutine(eventoActivo());
		gce.cargarCinematica(22);
		gce.ge.ga.accionAudioEntrarCinematica();
	}

	private void OnTriggerEnter(Collider objColision)
	{
		if (objColision.tag == "Player")
		{
			disparadorEvento.enabled = false;
			personajeTemp = objColision.GetComponent<EventosMapa>();
			fades = objColision.GetComponent<BtnInteraccionAcciones>();
			activarEvento();
		}
	}

	IEnumerator yieldEmemiesMusic()
	{
		gce.ge.ga.PlayEnemiesMusic();
		yield return new WaitForSeconds(15);
		gce.ge.ga.PlaySceneMusic();
	}
}
