/*
 * Plays a one-time timeline scene when the player walks into the trigger box. OnTriggerEnter
 * disables the box, takes EventosMapa and the animator from the player and calls activarEvento.
 * That locks the interface, movement and enemies, enables the timeline, fires "crisis" and starts
 * the timer. After duracionEvento seconds terminarEvento reverses the locks, hides sarah, enables
 * eventoSaraMuerta and persists completion. eventosMapa and pjAnimator come only from the trigger,
 * so activarEvento and terminarEvento need the trigger path first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EventoAparicionSarah : GestorEventos
{
	[SerializeField]
	private PlayableDirector timeLine1; //comienzo
	[SerializeField]
	private float duracionEvento;
	[SerializeField]
	private Camera camaraEvento;
	[SerializeField]
	private GameObject sarah;
	[SerializeField]
	private BoxCollider eventoSaraMuerta;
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
		timeLine1.enabled = true;
		pjAnimator.SetTrigger("crisis");
		StartCoroutine(eventoActivo());
	}

	public override void verificarEvento()
	{
		//0 = no c ha disparado evento, 1 = evento realizado
		if (estadoEvento == 1)
		{
			timeLine1.enabled = false;
			disparadorEvento.enabled = false;
		}
		else if (ControlPersistencia.controlPersistencia.datosMapas[27, 3, 0] == 0)
		{
			//0 = evento activado 1 = Desactivado
			disparadorEvento.enabled = false;
		}
	}

	public override void terminarEvento()
	{
		timeLine1.enabled = false;
		camaraEvento.enabled = false;
		sarah.SetActive(false);
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarEnemigos(false);
		// Arms the next trigger only once this scene has finished.
		eventoSaraMuerta.enabled = true;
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
			pjAnimator = objColision.GetComponent<movAnimRbdy>().anim;
			activarEvento();
		}
	}
}
