/*
 * Shows a statuette appearing and the elevator switching on as a short camera sequence. The
 * trigger enter and exit handlers track whether the player is inside and cache its components.
 * activarEvento starts accionEstatuilla only while the player is inside. The sequence takes
 * control away, reveals the statuette, turns the camera to the elevator, and after 5.5 seconds
 * terminarEvento returns control, enables the elevator collider and records the event. On load,
 * any saved state other than 0 goes straight to that end state.
 */
using System.Collections;
using UnityEngine;
public class EventoEstatuillaGSalon : GestorEventos {
	public bool eventoActivo;
	[SerializeField] private Transform estatuillaModelo;
	[SerializeField] private Transform Ascensor;
	[SerializeField] private BoxCollider colliderEventoAscensor;
	EventosMapa eventosMapa;
	BtnInteraccionAcciones fades;
	[SerializeField] Transform eventCamPostion1;
	sonidos eventSounds;

	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{
		disparadorEvento = GetComponent<BoxCollider>();
		eventSounds = GetComponent<sonidos>();
	}

	public override void activarEvento ()
	{
		if (eventoActivo)
		{
			StartCoroutine(accionEstatuilla());
		}
	}

	public override void verificarEvento ()
	{
		if (this.estadoEvento == 0)
		{
			disparadorEvento.enabled = true;
		}
		else
		{
			disparadorEvento.enabled = false;
			estatuillaModelo.gameObject.SetActive(true);
			colliderEventoAscensor.enabled = true;
		}
	}

	public override void terminarEvento ()
	{
		eventosMapa.switchEventCam(Vector3.zero,Vector3.zero,0,false,true);
		eventosMapa.setCamEffect(2,0,false);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.deshabilitarEnemigos(false);
		eventosMapa.invisiblePj(false);

		// Moves the trigger's center 100 units up instead of disabling the trigger, so it no
		// longer covers the spot where the player stood.
		disparadorEvento.center = new Vector3(disparadorEvento.center.x, disparadorEvento.center.y + 100, disparadorEvento.center.z);
		colliderEventoAscensor.enabled = true;
		fades.botonInteraccion.enabled = false;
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

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			eventosMapa = col.GetComponent<EventosMapa>();
			fades = col.GetComponent<BtnInteraccionAcciones>();
			eventoActivo = true;
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			// Leaving clears the flag, so an activarEvento call made from outside the area does
			// nothing.
			eventoActivo = false;
		}
	}

	IEnumerator accionEstatuilla()
	{
		eventosMapa.switchEventCam(eventCamPostion1.position,estatuillaModelo.position,0.0f,false,false);
		eventosMapa.setCamEffect(2,0,true);
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarInterfazPj(true);
		eventosMapa.deshabilitarEnemigos(true);
		eventosMapa.invisiblePj(true);

		yield return new WaitForSeconds(1.5f);

		estatuillaModelo.gameObject.SetActive(true);
		eventSounds.reproducirSonido("AdquirirObjeto");

		yield return new WaitForSeconds(2);

		eventosMapa.switchEventCam(eventCamPostion1.position,Ascensor.position,0.0f,false,false);  
		eventSounds.reproducirSonido("ActivarAscensor");

		yield return new WaitForSeconds(2);

		terminarEvento();
	}
}
