/*
 * Plays sonidoEvento once when the player enters the trigger and marks the event done at once. The
 * trigger is disabled first so a repeated entry does not replay it, and a finished state keeps it
 * disabled on load.
 */
using UnityEngine;

public class EventosMenores : GestorEventos
{
	[SerializeField]
	private AudioSource audioSource;
	[SerializeField]
	private AudioClip sonidoEvento;

	public int[] temporalIdEvento = new int[3];

	private void Awake()
	{
		if (disparadorEvento == null)
		{
			disparadorEvento = GetComponent<BoxCollider>();
		}
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
	}

	public override void activarEvento()
	{
		audioSource.PlayOneShot(sonidoEvento);
		terminarEvento();
	}

	public override void verificarEvento()
	{
		//0 = Activo, 1 = Desactivado
		if (estadoEvento == 1)
		{
			disparadorEvento.enabled = false;
		}
	}

	public override void terminarEvento()
	{
		// There is no wait for the clip: completion is written in the same call that starts it.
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
			activarEvento();
		}
	}
}
