/*
 * Runs a cinematic in a police room, then returns the player to the map facing the policeman.
 * Entering the trigger caches the player's EventosMapa and movAnimRbdy and starts the event at
 * once. It fades out, freezes movement, and after 1.4 seconds starts a 66-second timer and loads
 * cinematic 21. When the timer ends, terminarEvento places the player at pjPosition, shows the
 * policeman, closes the CinematicRoomPolice scene, fades back in, resets the camera and records
 * the event. On load, a saved state of 1 hides the policeman and keeps the trigger off.
 */
using System.Collections;
using UnityEngine;
public class EventoHabitacionPolicia : GestorEventos {

	public EventosMapa eventosMapa;
	movAnimRbdy movPj;

	float duracionEvento;

    public GestorCargaEscenas gce;

    public GameObject policeman;
    [SerializeField] private Transform pjPosition;


	public int[] temporalIdEvento = new int[3];


	private void Awake()
	{
		duracionEvento = 66f;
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

	public override void activarEvento ()
	{	
		StartCoroutine(yieldActivarEvento());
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

			policeman.SetActive(false);
		}
	}

	public override void terminarEvento ()
	{
		movPj.transf.position = pjPosition.position;
		gce.ge.ga.accionSalirCinematica();
		policeman.SetActive(true);
		// Both positions are flattened to y = 0, so the player turns only around the vertical
		// axis. For example, a policeman standing higher than the player adds no tilt.
		movPj.transf.rotation = Quaternion.LookRotation (new Vector3(policeman.transform.position.x, 0, policeman.transform.position.z) - new Vector3(movPj.transf.position.x, 0, movPj.transf.position.z));
        gce.cerrarEscena("CinematicRoomPolice");
		eventosMapa.offVisualComponentsCinematic(true);
		eventosMapa.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(false,1.6f);
		eventosMapa.restringirMovimiento(false);
        gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();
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

	IEnumerator yieldActivarEvento ()
	{
		eventosMapa.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(true,1.5f);
		eventosMapa.restringirMovimiento(true);
		yield return new WaitForSeconds(1.4f);
		StartCoroutine(eventoActivo());
        gce.cargarCinematica(21);
        gce.ge.ga.accionAudioEntrarCinematica();
    }
	void OnTriggerEnter(Collider objColision)
	{
		if (objColision.tag == "Player")
		{	
			disparadorEvento.enabled = false;
			eventosMapa = objColision.GetComponent<EventosMapa>();
			movPj = objColision.GetComponent<movAnimRbdy>();
			activarEvento();
		}
	}
}
