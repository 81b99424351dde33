/*
 * Places a relic in a puzzle. OnTriggerEnter stores the player's EventosMapa and
 * BtnInteraccionAcciones and sets eventoActivo, and OnTriggerExit clears it. activarEvento, called
 * from outside, plays accionItem only while the player is inside. accionItem shows the emblem and
 * the PuzzleTag object through two camera shots; terminarEvento then restores control, moves the
 * trigger away and persists completion. verificarEvento sets emblem, tag and ObjetosExtra from
 * estadoEvento, so a loaded save shows the finished state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoPuzzleReliquias : GestorEventos
{
	/// <summary>
	/// True only between the player's trigger enter and exit; this is the gate for activarEvento.
	/// </summary>
	public bool eventoActivo;

	public GameObject emblema;
	public GameObject PuzzleTag;
	public Transform eventCamPostion1;
	public Transform eventCamPostion2;
	private EventosMapa eventosMapa;
	private BtnInteraccionAcciones fades;
	[SerializeField]
	private sonidos eventSounds;

	public int[] temporalIdEvento = new int[3];

	private void Awake()
	{
		if (disparadorEvento == null)
		{
			disparadorEvento = GetComponent<BoxCollider>();
		}
		if (eventSounds == null)
		{
			eventSounds = GetComponent<sonidos>();
		}
	}

	public override void activarEvento()
	{
		if (eventoActivo)
		{
			StartCoroutine(accionItem());
		}
	}

	public override void verificarEvento()
	{
		//0 = Activo, 1 = Desactivado
		if (estadoEvento == 0)
		{
			disparadorEvento.enabled = true;
			emblema.SetActive(false);
			// While unsolved, PuzzleTag is tagged "ObjetoExtra" with ObjetosExtra on; solving
			// switches it to "Puzzle" with ObjetosExtra off.
			PuzzleTag.tag = "ObjetoExtra";
			PuzzleTag.GetComponent<ObjetosExtra>().enabled = true;
		}
		else
		{
			disparadorEvento.enabled = false;
			emblema.SetActive(true);
			PuzzleTag.tag = "Puzzle";
			PuzzleTag.GetComponent<ObjetosExtra>().enabled = false;
		}
	}

	public override void terminarEvento()
	{
		PuzzleTag.tag = "Puzzle";
		PuzzleTag.GetComponent<ObjetosExtra>().enabled = false;
		eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);
		eventosMapa.setCamEffect(2, 0, false);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.deshabilitarEnemigos(false);
		eventosMapa.invisiblePj(false);
		disparadorEvento.center = new Vector3(disparadorEvento.center.x, disparadorEvento.center.y + 100, disparadorEvento.center.z);// Para evitar que vuelva a dispararse
		fades.resetActionObject();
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

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			// eventosMapa and fades stay set after the player exits; terminarEvento relies on
			// them.
			eventosMapa = col.GetComponent<EventosMapa>();
			fades = col.GetComponent<BtnInteraccionAcciones>();
			eventoActivo = true;
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			eventoActivo = false;
		}
	}

	IEnumerator accionItem()
	{
		// Timeline: camera on the emblem; at 1.5 s the emblem appears with "EncajarRoca"; 2 s
		// later the camera moves to PuzzleTag 0.7 up with "Palancas"; 2 s after that
		// terminarEvento runs, 5.5 s in all.
		eventosMapa.switchEventCam(eventCamPostion1.position, emblema.transform.position, 0, false, false);
		eventosMapa.setCamEffect(2, 0, true);
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarInterfazPj(true);
		eventosMapa.deshabilitarEnemigos(true);
		eventosMapa.invisiblePj(true);
		yield return new WaitForSeconds(1.5f);
		emblema.SetActive(true);
		eventSounds.reproducirSonido("EncajarRoca");
		yield return new WaitForSeconds(2);
		eventosMapa.switchEventCam(eventCamPostion2.position, PuzzleTag.transform.position + Vector3.up * 0.7f, 0, false, false);
		eventSounds.reproducirSonido("Palancas");
		yield return new WaitForSeconds(2);
		terminarEvento();
	}
}
