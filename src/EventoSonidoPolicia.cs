/*
 * Plays footsteps while the camera looks at a fixed point. Entering the trigger disables it,
 * caches the player's EventosMapa, hides the interface, freezes movement, aims the camera at
 * puntoMirarCamara and starts reproducirSonido. That coroutine plays the clip three times, one
 * second apart. After 3 seconds in total it calls terminarEvento, which undoes those steps and
 * records the event.
 */
using System.Collections;
using UnityEngine;
public class EventoSonidoPolicia : GestorEventos {

	public Transform puntoMirarCamara;
	public EventosMapa personajeTemp;
	public AudioSource sonidoPasos;

	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{
		// Replaces any AudioSource assigned in the Inspector with the one on this object.
		sonidoPasos = GetComponent<AudioSource>();
		if (disparadorEvento == null)
		{
			disparadorEvento = GetComponent<BoxCollider>();
		}
	}

	public override void activarEvento ()
	{	
		StartCoroutine(reproducirSonido());
	}

	public override void verificarEvento ()
	{
		if (this.estadoEvento == 0)
		{
			disparadorEvento.enabled = true;
		}
		else if (this.estadoEvento == 1)
		{
			disparadorEvento.enabled = false;
		}
	}

	public override void terminarEvento ()
	{
		personajeTemp.deshabilitarInterfazPj(false);
		personajeTemp.restringirMovimiento(false);
		personajeTemp.eventoCamara(Vector3.zero,true);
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

	IEnumerator reproducirSonido()
	{
		// Play restarts the clip, so any clip longer than one second is cut off by the next call.
		sonidoPasos.Play();
		yield return new WaitForSeconds(1);
		sonidoPasos.Play();
		yield return new WaitForSeconds(1);
		sonidoPasos.Play();
		yield return new WaitForSeconds(1);
		terminarEvento();
	}

	void OnTriggerEnter(Collider objColision)
	{
		if (objColision.tag == "Player")
		{
			disparadorEvento.enabled = false;
			personajeTemp = objColision.GetComponent<EventosMapa>();
			personajeTemp.deshabilitarInterfazPj(true);
			personajeTemp.restringirMovimiento(true);
			personajeTemp.eventoCamara(puntoMirarCamara.position,false);
			activarEvento();
		}
	}
}
