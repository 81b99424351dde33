/*
 * Shows a scripted death when the player enters the trigger. runAnimation moves the event camera
 * to child 0 looking at child 1, turns the player toward child 1 and locks control. It then runs
 * timed steps before terminarEvento restores the camera and control and persists completion. If
 * estadoEvento is not 0, verificarEvento instead disables the trigger and plays "eventoVisto" at
 * speed 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoHombreAsesinado : GestorEventos
{
	private EventosMapa eventosMapa;
	private BtnInteraccionAcciones fades;
	private Transform eventCamPostion;
	private Transform directionEventCam;
	private AudioSource eventSound;

	[SerializeField]
	private AudioClip[] audiosEvento;
	public Animator anim;
	public int[] temporalIdEvento = new int[3];

	private void Awake()
	{
		disparadorEvento = GetComponent<BoxCollider>();
		eventSound = GetComponent<AudioSource>();
		// Child order matters: index 0 is the camera position, and index 1 is the point that both
		// the camera and the player face.
		eventCamPostion = transform.GetChild(0);
		directionEventCam = transform.GetChild(1);
	}

	public override void activarEvento()
	{
		StartCoroutine(runAnimation());
	}

	public override void verificarEvento()
	{
		if (estadoEvento == 0)
		{
			disparadorEvento.enabled = true;
		}
		else
		{
			disparadorEvento.enabled = false;
			anim.speed = 5;
			anim.SetTrigger("eventoVisto");
		}
	}

	public override void terminarEvento()
	{
		// Paired with the switchEventCam call in runAnimation, here with zero vectors and the last
		// flag true.
		eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.deshabilitarEnemigos(false);
		disparadorEvento.enabled = false;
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
			disparadorEvento.enabled = false;
			eventosMapa = col.GetComponent<EventosMapa>();
			fades = col.GetComponent<BtnInteraccionAcciones>();
			activarEvento();
		}
	}

	IEnumerator runAnimation()
	{
		eventosMapa.switchEventCam(eventCamPostion.position, directionEventCam.position, 0, false, false);
		eventosMapa.transform.rotation = Quaternion.LookRotation(new Vector3(directionEventCam.position.x, 0, directionEventCam.position.z) - new Vector3(eventosMapa.transform.position.x, 0, eventosMapa.transform.position.z));
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarInterfazPj(true);
		eventosMapa.deshabilitarEnemigos(true);
		// Timeline from the trigger: at 1 s "morir", at 2 s the first clip, at 5 s the second clip
		// and terminarEvento; audiosEvento needs at least two clips.
		yield return new WaitForSeconds(1);
		anim.SetTrigger("morir");
		yield return new WaitForSeconds(1);
		eventSound.PlayOneShot(audiosEvento[0]);
		yield return new WaitForSeconds(3);
		eventSound.PlayOneShot(audiosEvento[1]);
		terminarEvento();
	}
}
