/*
 * Lever that lifts a gate and sets GestorPendulos.activarMecanismo, which the pendulums check
 * every physics step before swinging. OnTriggerEnter stores the player's EventosMapa and
 * BtnInteraccionAcciones, and the lever sequence started by entrarPuzzle needs both. That sequence
 * moves the gate, starts the pendulums, tips the lever, returns control and saves the puzzle as
 * done. comprobarPuzzle reproduces the same end state when the saved value is loaded.
 */
using UnityEngine;
using System.Collections;

public class EventoPalancaPendulos : GestorPuzzles {
	
	public GestorPendulos manager;
	
	public Transform palanca;
	public Transform reja;
	
	private EventosMapa eventosMapa;
	public Transform eventsCamPos;
	
	private BtnInteraccionAcciones interaccion;
	
	private BoxCollider boxCol;

	[SerializeField] AudioSource audioSource;
	[SerializeField] AudioClip[] sonidosVarios;




	public int[] temporalIdPuzzle=new int[3];

	void Awake(){

		boxCol=GetComponent<BoxCollider>();
	}


    public override void entrarPuzzle()
    {
        StartCoroutine(accionPalanca());
    }

    public override void comprobarPuzzle()
    {
        if (puzzleActivado == 1)
        {
            boxCol.enabled = false;
            reja.localPosition = new Vector3(reja.localPosition.x, 5.5f, reja.localPosition.z);
            // The lever's tipped position is -40 degrees on x, the same angle the lever sequence
            // leaves it at.
            palanca.localRotation = Quaternion.Euler(-40f, palanca.localEulerAngles.y, palanca.localEulerAngles.z);
            manager.activarMecanismo = true;

        }
        else
        {

        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        temporalIdPuzzle[0] = num1;
        temporalIdPuzzle[1] = num2;
        temporalIdPuzzle[2] = num3;
    }





    private IEnumerator accionPalanca(){
		audioSource.PlayOneShot(sonidosVarios[0]);
        eventosMapa.switchEventCam(eventsCamPos.position, reja.position, 0f, false,false);
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarInterfazPj(true);
		yield return new WaitForSeconds (1.0f);

		audioSource.PlayOneShot(sonidosVarios[1]);
		while(true){
			reja.Translate(reja.up * Time.deltaTime * (-1)); //Restamos hacia abajo
			// Loops once per frame until the gate's local y reaches 5.5, then clamps it there so
			// it does not overshoot.
			if(reja.localPosition.y >= 5.5f){
				reja.localPosition=new Vector3(reja.localPosition.x,5.5f,reja.localPosition.z);
				break;
			}
			yield return null;
		}

		// The extra second of camera time is given only when the pendulums were not already
		// running.
		if(!manager.activarMecanismo){
			manager.activarMecanismo = true;
			yield return new WaitForSeconds (1.0f);
		}



		palanca.localRotation=Quaternion.Euler(-40,palanca.localEulerAngles.y,palanca.localEulerAngles.z);
		eventosMapa.switchEventCam(eventsCamPos.position, reja.position, 0f, false,true);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);
		// Moving the collider 100 units up keeps the player from triggering the lever again.
		boxCol.center=new Vector3(boxCol.center.x,boxCol.center.y+100,boxCol.center.z);
		interaccion.resetActionObject();
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdPuzzle[0],temporalIdPuzzle[1],temporalIdPuzzle[2]]=1;
	}



	void OnTriggerEnter(Collider col){
		if(col.CompareTag("Player")){
			if (eventosMapa==null){
				eventosMapa= col.GetComponent<EventosMapa>();
			}
			interaccion=col.GetComponent<BtnInteraccionAcciones>();
		}
	}
}
