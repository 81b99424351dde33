/*
 * Starts the final boss fight. Entering the trigger fades out and locks player and enemies; after
 * 1.4 s cinematic 60 loads and the duracionEvento timer starts. terminarEvento closes
 * "CinematicFinal1", moves the player to posicionFinalPj, turns the trigger into a solid collider,
 * sets puerta1's state to 0 and persists completion. It then summons the boss with 1000 life and
 * finalFight set, faces the player toward it, and 4 s later lets enemies attack and disables this
 * component. verificarEvento arms the trigger only when datosMapas[2,3,2] is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalBossFight : GestorEventos
{
	//0 = activo, 1 = Desactivado;
	private EventosMapa personajeTemp;
	private BtnInteraccionAcciones fades;

	[SerializeField]
	private float duracionEvento;
	[SerializeField]
	private Transform posicionFinalPj;
	[SerializeField]
	private Puertas puerta1;


	[SerializeField]
	private GestorCargaEscenas gce;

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
		StartCoroutine(yieldActivarEvento());
	}

	public override void verificarEvento()
	{
		if (estadoEvento == 0)
		{
			if (ControlPersistencia.controlPersistencia.datosMapas[2, 3, 2] == 1)
			{
				disparadorEvento.enabled = true;
			}
		}
		else
		{
			// Already fought: the box becomes a solid wall instead of a trigger, and the component
			// is turned off.
			disparadorEvento.isTrigger = false;
			disparadorEvento.enabled = true;
			this.enabled = false;
		}
	}

	public override void terminarEvento()
	{
		gce.ge.ga.accionSalirCinematica();
		gce.cerrarEscena("CinematicFinal1");
		personajeTemp.transform.position = posicionFinalPj.position;
		disparadorEvento.isTrigger = false;
		disparadorEvento.enabled = true;
		puerta1.estadoPuerta = 0;
		personajeTemp.offVisualComponentsCinematic(true);
		fades.fadeCArgarEscena(false, 1.6f);
		personajeTemp.restringirMovimiento(false);
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
		// invocarBoss must run before bossInstancia is read below.
		gce.ge.invocarBoss();
		personajeTemp.deshabilitarEnemigos(false);
		RecibirAtaquesBoss bossSc = gce.ge.bossInstancia.GetComponent<RecibirAtaquesBoss>();
		bossSc.vida = 1000;
		bossSc.finalFight = true;

		// Uses posicionFinalPj rather than the player's position, since the player was moved there
		// above; Y is zeroed so only yaw changes.
		personajeTemp.transform.rotation = Quaternion.LookRotation(new Vector3(gce.ge.bossInstancia.position.x, 0, gce.ge.bossInstancia.position.z) - new Vector3(posicionFinalPj.position.x, 0, posicionFinalPj.position.z));
		gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();
		StartCoroutine(yieldBossAttack());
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
		yield return new WaitForSeconds(1.4f);
		StartCoroutine(eventoActivo());
		// Enemies move but do not attack until yieldBossAttack clears this, 4 s after the fight
		// begins.
		personajeTemp.moverEnemigosNoAtacar(true);
		gce.cargarCinematica(60);
		gce.ge.ga.accionAudioEntrarCinematica();
	}

	IEnumerator yieldBossAttack()
	{
		yield return new WaitForSeconds(4);
		personajeTemp.moverEnemigosNoAtacar(false);
		this.enabled = false;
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
}
