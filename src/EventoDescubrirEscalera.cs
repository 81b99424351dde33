/*
 * Uncovers a staircase once a pushable object reaches this trigger. Contact from an Empujable
 * object turns off the trigger and the push collider, calls push on the scene's Empujar, enables
 * the staircase 0.4 seconds later and records the event. On load, a saved state of 1 applies the
 * result at once: the furniture goes to z 1.45 and the staircase collider is enabled immediately.
 */
using System.Collections;
using UnityEngine;
public class EventoDescubrirEscalera : GestorEventos {

	[SerializeField] private BoxCollider colEmpujar;
	[SerializeField] private BoxCollider escalera;
	[SerializeField] private Transform mueble;
	[SerializeField] private Transform padreMueble;

	Empujar movimientoEmpujar;
	AudioSource audioSource;

	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{
		movimientoEmpujar =	FindObjectOfType<Empujar>();
		audioSource = GetComponent<AudioSource>();
		if (disparadorEvento == null)
		{
			disparadorEvento = GetComponent<BoxCollider>();
		}
	}

	public override void activarEvento ()
	{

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
			colEmpujar.enabled = false;
			
			mueble.position = new Vector3(mueble.position.x,mueble.position.y,1.45f);
			escalera.enabled = true;
		}
	}

	public override void terminarEvento ()
	{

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
		if (objColision.tag == "Empujable")
		{
			disparadorEvento.enabled = false;
			movimientoEmpujar.push();
			colEmpujar.enabled = false;
			StartCoroutine(yieldActivarEscalera());
			ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0],temporalIdEvento[1],temporalIdEvento[2]] = 1;
		}
	}

	IEnumerator yieldActivarEscalera()
	{
		yield return new WaitForSeconds(0.4f);
		escalera.enabled = true;
	}
}
