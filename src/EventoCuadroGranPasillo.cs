/*
 * Drops a hanging painting, either when a projectile hits it or on map load when the saved state
 * is not 0. Both paths run yieldCaidaCuadro, which lets the rigidbody fall and then freezes it
 * again. Only the projectile path sets inGamePlay, so only that path plays the glass sound and
 * records the event in datosMapas.
 */
using System.Collections;
using UnityEngine;

public class EventoCuadroGranPasillo : GestorEventos {

	[SerializeField] private BoxCollider colCuadro;
	Rigidbody rbody;
	AudioSource asGlass;
	bool inGamePlay;

	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{	
		disparadorEvento = GetComponent<BoxCollider>();
		rbody = GetComponent<Rigidbody> ();
		asGlass = GetComponent<AudioSource> ();
	}

	public override void verificarEvento ()
	{
		if (this.estadoEvento == 0)
		{	
			return;
		}
		StartCoroutine(yieldCaidaCuadro());
	}

	public override void armandoEventoId (int num1, int num2, int num3)
	{
		temporalIdEvento[0] = num1;
		temporalIdEvento[1] = num2;
		temporalIdEvento[2] = num3;
	}

	public override void interaccionProyectil ()
	{
        inGamePlay = true;
		StartCoroutine(yieldCaidaCuadro());
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0],temporalIdEvento[1],temporalIdEvento[2]] = 1;
	}


	public override void activarEvento ()
	{

	}

	public override void terminarEvento ()
	{

	}

	IEnumerator yieldCaidaCuadro()
	{	
		rbody.isKinematic = false;
		disparadorEvento.enabled = false;
		// colCuadro switches on 0.3 s after the painting is released and off again 1.9 s later, in
		// the same step that makes the body kinematic.
		yield return new WaitForSeconds(0.3f);
		colCuadro.enabled = true;
		yield return new WaitForSeconds(0.4f);
		if (inGamePlay)
		{
			asGlass.Play();
		}
		yield return new WaitForSeconds(1.5f);
		rbody.isKinematic = true;
		colCuadro.enabled = false;
	}
}
