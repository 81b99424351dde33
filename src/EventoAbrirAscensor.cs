/*
 * Runs an elevator-opening event: when checked in state 0 it finds EventosMapa, locks the player's
 * interface and movement, sets camera effects, then a coroutine waits, plays elevator sounds and
 * slides both doors apart each frame until a limit is passed, then releases the locks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventoAbrirAscensor : GestorEventos{


	EventosMapa eventosMapa;
	AudioSource audioSource;

	[SerializeField]
	AudioClip[] sonidosAscensor;

	[SerializeField]
	Transform puertaDerecha;

	[SerializeField]
	Transform puertaIzquierda;

	public int[] temporalIdEvento=new int[3];



	void Awake () {
		audioSource = GetComponent <AudioSource>();
	}


	public override void activarEvento () {
		eventosMapa.deshabilitarInterfazPj (true);
		eventosMapa.restringirMovimiento (true);
		eventosMapa.setCamEffect (1, 1, true);
		eventosMapa.setCamEffect (1, 0, true);
		StartCoroutine (abrirPuertas ());
	}


	public override void verificarEvento () {
		if (estadoEvento == 0) {
			// Assigned only here, so activarEvento and terminarEvento rely on this call having run
			// first.
			eventosMapa = FindObjectOfType <EventosMapa> ();
			activarEvento ();
		} else if (estadoEvento == 1) {
			return;
		}
	}


	public override void terminarEvento () {
		eventosMapa.setCamEffect (1, 0, false);
		eventosMapa.deshabilitarInterfazPj (false);
		eventosMapa.restringirMovimiento (false);
	}


	public override void armandoEventoId (int num1, int num2, int num3) {
	}


	public override void interaccionProyectil () {

	}
	


	IEnumerator abrirPuertas () {
		yield return new WaitForSeconds(4);

		audioSource.Stop ();
		audioSource.PlayOneShot (sonidosAscensor[0]);
		eventosMapa.setCamEffect (1, 1, false);
		yield return new WaitForSeconds(1.5f);

		audioSource.PlayOneShot (sonidosAscensor[1]);
		while (true) {
			puertaDerecha.Translate (Vector3.up * Time.deltaTime * 0.32f);
			puertaIzquierda.Translate (Vector3.up * Time.deltaTime * -0.32f);
			// Only the right door's local z ends the loop; both doors are then snapped to fixed
			// end positions so a frame's overshoot doesn't leave them past their stops.
			if (puertaDerecha.localPosition.z < -1.95f) {
				puertaDerecha.localPosition = new Vector3( puertaDerecha.localPosition.x, puertaDerecha.localPosition.y, -1.95f);
				puertaIzquierda.localPosition = new Vector3( puertaIzquierda.localPosition.x, puertaIzquierda.localPosition.y, 1.5f);
				terminarEvento();
				break;			
			}
			yield return null;
		}
	}
}
