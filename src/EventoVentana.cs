using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Plays a timeline scene once when the player enters the trigger, which disables itself.
/// activarEvento locks the interface, movement and enemies, turns off the player's main camera,
/// enables the timeline and fires "asustado". After duracionEvento seconds terminarEvento turns the
/// event camera off and the main camera back on, restores control and persists completion.
/// </summary>
public class EventoVentana : GestorEventos
{
	[SerializeField]
	private PlayableDirector timeLine1; //comienzo
	[SerializeField]
	private float duracionEvento;
	[SerializeField]
	private Camera camaraEvento;
	private EventosMapa eventosMapa;
	private Animator pjAnimator;
	public int[] temporalIdEvento = new int[3];

	private void Awake()
	{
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

	public override void activarEvento()
	{
		eventosMapa.deshabilitarInterfazPj(true);
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarEnemigos(true);
		eventosMapa.actionCameras.camaraPricipal.enabled = false;
		timeLine1.enabled = true;
		pjAnimator.SetTrigger("asustado");
		StartCoroutine(eventoActivo());
	}

	public override void verificarEvento()
	{
		//0 = No Activado, 1 = Dispardo
		if (estadoEvento == 1)
		{
			disparadorEvento.enabled = false;
		}
	}

	public override void terminarEvento()
	{
		timeLine1.enabled = false;
		camaraEvento.enabled = false;
		eventosMapa.actionCameras.camaraPricipal.enabled = true;
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarEnemigos(false);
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

	private void OnTriggerEnter(Collider objColision)
	{
		if (objColision.tag == "Player")
		{
			disparadorEvento.enabled = false;
			eventosMapa = objColision.GetComponent<EventosMapa>();
			// Both references come only from the trigger, so activarEvento called any other way
			// has no player to act on.
			pjAnimator = objColision.GetComponent<movAnimRbdy>().anim;
			activarEvento();
		}
	}
}
