/*
 * Raises an elevator carrying the player and opens its doors at the top. Entering the trigger
 * caches the player's EventosMapa and movAnimRbdy. activarEvento freezes the player, enables its
 * capsule collider and makes its rigidbody non-kinematic. subirAscensor then moves the car every
 * frame until it reaches posicionArriba, starts abrirPuertas and ends the event. On load, a saved
 * state of 1 places the doors open and the car at the top.
 */
using System.Collections;
using UnityEngine;
public class EventoSubirAscensor : GestorEventos {

	EventosMapa eventosMapa;
	movAnimRbdy movimientos;
	AudioSource audioSource;
	/// <summary>
	/// Clip 0 plays during the ride, 1 on arrival, and 2 when the doors start to open, so at least
	/// three clips are required.
	/// </summary>
	[SerializeField] AudioClip[] sonidosAscensor;
	[SerializeField] float posicionArriba;
	[SerializeField] Transform ascensorTr;
	[SerializeField] Transform puertaDerecha;
	[SerializeField] Transform puertaIzquierda;
	[SerializeField] BoxCollider colliderPuertas; 
	[SerializeField] GameObject descripcionAscensor;

	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
		if (disparadorEvento == null)
		{
			disparadorEvento = GetComponent<BoxCollider>();
		}
	}


	public override void activarEvento ()
	{
		eventosMapa.deshabilitarInterfazPj(true);
		eventosMapa.deshabilitarEnemigos(true);
		eventosMapa.restringirMovimiento(true);
		movimientos.capsCol.enabled = true;
		movimientos.rbody.isKinematic = false;
		StartCoroutine(subirAscensor());
	}

	public override void verificarEvento ()
	{
		if (this.estadoEvento == 0)
		{
			return;
		}
		else if (this.estadoEvento == 1)
		{
			disparadorEvento.enabled = false;
			colliderPuertas.enabled = false;
			descripcionAscensor.SetActive(false);

			puertaDerecha.localPosition = new Vector3(puertaDerecha.localPosition.x,puertaDerecha.localPosition.y,2.1f);
			puertaIzquierda.localPosition = new Vector3(puertaIzquierda.localPosition.x,puertaIzquierda.localPosition.y,-2.4f);
			ascensorTr.localPosition = new Vector3(ascensorTr.localPosition.x, posicionArriba, ascensorTr.localPosition.z);
		}
	}

	public override void terminarEvento ()
	{
		eventosMapa.deshabilitarInterfazPj(false);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarEnemigos(false);
		descripcionAscensor.SetActive(false);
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

	IEnumerator subirAscensor()
	{
		audioSource.clip = sonidosAscensor[0];
		audioSource.Play();
		while (true)
		{
			// Translate moves the car along its own forward axis at 2 units per second, but
			// arrival is tested on parent-space y. The car therefore has to be rotated so that
			// forward points up.
			ascensorTr.Translate(Vector3.forward * Time.deltaTime * 2f);

			if (ascensorTr.localPosition.y >= posicionArriba)
			{
				// Snapping to posicionArriba removes the overshoot from the last step. For
				// example, a target of 10 reached at 10.03 is set back to 10.
				ascensorTr.localPosition = new Vector3(ascensorTr.localPosition.x, posicionArriba, ascensorTr.localPosition.z);
                audioSource.Stop();
				audioSource.PlayOneShot(sonidosAscensor[1]);
				colliderPuertas.enabled = false;
				StartCoroutine(abrirPuertas());
				eventosMapa.restringirMovimiento(false);
				terminarEvento();
				break;
			}
			yield return null;
		}
	}

	IEnumerator abrirPuertas()
	{
		audioSource.PlayOneShot(sonidosAscensor[2]);
		while (true)
		{
			// The doors move along their own up axes, while the stop test reads the right door's
			// parent-space z. Once it passes 2.1, both doors snap to 2.1 and -2.4, the same values
			// verificarEvento uses.
			puertaDerecha.Translate(Vector3.up * Time.deltaTime * -2);
			puertaIzquierda.Translate(Vector3.up * Time.deltaTime * +2);
			if (puertaDerecha.localPosition.z > 2.1f)
			{			
				puertaDerecha.localPosition = new Vector3(puertaDerecha.localPosition.x,puertaDerecha.localPosition.y,2.1f);
				puertaIzquierda.localPosition = new Vector3(puertaIzquierda.localPosition.x,puertaIzquierda.localPosition.y,-2.4f);
				break;
			}
			yield return null;
		}
	}

	void OnTriggerEnter(Collider objColision)
	{
		if (objColision.tag == "Player")
		{
			disparadorEvento.enabled = false;
			eventosMapa = objColision.GetComponent<EventosMapa>();
			movimientos = objColision.GetComponent<movAnimRbdy>();
			activarEvento();
		}
	}
}
