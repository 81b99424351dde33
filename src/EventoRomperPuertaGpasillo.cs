/*
 * Has an enemy smash a door when the player walks in. Entering the trigger caches the player's
 * EventosMapa and starts two coroutines in the same frame. yieldRomperPuerta locks the player
 * after 0.9 seconds, swaps the door for its broken prefab and blasts the pieces apart.
 * eventoActivo calls terminarEvento after 2 seconds to return control and record the event. On
 * load, a saved state of 1 only hides the door mesh.
 */
using System.Collections;
using UnityEngine;
public class EventoRomperPuertaGpasillo : GestorEventos {

	public GameObject enemigo;
	public GameObject destroyedVersion;
	public Animator animEnemigo;
	public MeshRenderer meshPuerta;
	public Transform puerta;
	EventosMapa personajeTemp;
	float duracionEvento;
	AudioSource audioSource;
	Rigidbody[] bodies;
	MeshCollider[] colls;

	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{
		duracionEvento = 2f;
		audioSource = GetComponent<AudioSource>();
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

	IEnumerator desactivarRestos()
	{
		yield return new WaitForSeconds(1.5f);
		for (int a = 0; a < bodies.Length; a++)
		{
			bodies[a].isKinematic = true;
			bodies[a].useGravity = false;
			colls[a].enabled = false;
		}
	}

	public override void activarEvento ()
	{
		enemigo.SetActive(true);
		animEnemigo.SetTrigger("Atacar");
		StartCoroutine(eventoActivo());
		StartCoroutine(yieldRomperPuerta());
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
			meshPuerta.enabled = false;
		}
	}

	public override void terminarEvento ()
	{
		personajeTemp.deshabilitarInterfazPj(false);
		personajeTemp.restringirMovimiento(false);
		personajeTemp.eventoCamara(puerta.position,true);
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
			personajeTemp = objColision.GetComponent<EventosMapa>();
			activarEvento();
		}
	}

	IEnumerator yieldRomperPuerta()
	{
		// Because both coroutines start together, the door breaks at 0.9 s and control returns at
		// 2 s, which is 1.1 s later.
		yield return new WaitForSeconds(0.9f);
		personajeTemp.deshabilitarInterfazPj(true);
		personajeTemp.restringirMovimiento(true);
		personajeTemp.eventoCamara(puerta.position,false);

        GameObject puertaRota = Instantiate(destroyedVersion, puerta.position, puerta.rotation);
		bodies = puertaRota.GetComponentsInChildren<Rigidbody>();
		colls = puertaRota.GetComponentsInChildren<MeshCollider>();

		meshPuerta.enabled = false;
		audioSource.Play();

		for (int a = 0; a < bodies.Length; a++)
		{
			// Each piece gets force 800 from the door's center within a 20-unit radius. The upward
			// modifier of 2 lifts the pieces as well as scattering them.
			bodies[a].AddExplosionForce(800f, puerta.position, 20f, 2);
		}
	}
}
