/*
 * Plays a timeline-driven scene, then swaps the sarah object for hombreMuerto. Entering the
 * trigger caches the player's EventosMapa and animator, freezes the player and enemies, enables
 * the PlayableDirector and fires the crisis trigger. After duracionEvento seconds (set in the
 * Inspector), terminarEvento turns off the timeline and event camera, swaps the objects, releases
 * the player and records the event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

public class EventoSaraMuerta : GestorEventos {

	[SerializeField] private PlayableDirector timeLine1;
	[SerializeField] private float duracionEvento;
	[SerializeField] private Camera camaraEvento;
	[SerializeField] private GameObject sarah;
	[SerializeField] private GameObject hombreMuerto;

	EventosMapa eventosMapa;
	Animator pjAnimator;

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

	public override void activarEvento ()
	{
		eventosMapa.deshabilitarInterfazPj(true);
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarEnemigos(true);
		timeLine1.enabled = true;
		pjAnimator.SetTrigger("crisis");
		StartCoroutine(eventoActivo());
	}

	public override void verificarEvento ()
	{
		if (this.estadoEvento == 1)
		{
			timeLine1.enabled = false;
			disparadorEvento.enabled = false;
			sarah.SetActive(false);
			hombreMuerto.SetActive(true);
			hombreMuerto.GetComponent<MeshRenderer>().enabled = true;
		}
		else if (ControlPersistencia.controlPersistencia.datosMapas[27,3,4] == 1)
		{	
			disparadorEvento.enabled = true;
		}
	}

	public override void terminarEvento ()
	{
		timeLine1.enabled = false;
		camaraEvento.enabled = false;
		sarah.SetActive(false);
		hombreMuerto.SetActive(true);
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarEnemigos(false);
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0],temporalIdEvento[1],temporalIdEvento[2]] = 1;

	}

	public override void armandoEventoId (int num1, int num2, int num3)
	{
		temporalIdEvento[0] = num1;
		temporalIdEvento[1] = num2;
		temporalIdEvento[2] = num3;
	}

	public override void interaccionProyectil ()
	{

	}

	void OnTriggerEnter(Collider objColision)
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
