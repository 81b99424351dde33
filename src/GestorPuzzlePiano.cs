/*
 * Controls the piano puzzle from entry to reward. Entering its trigger stores the player's
 * components here and in the linked CinematicaPiano. entrarPuzzle then shows the key canvas and
 * points the event camera at the keyboard, and each OprimirTecla key reports into
 * numActualSecuencia and fichasCorrectas. The keys then call either checkPuzzleLost, which resets
 * the counts and reopens input after a pause, or puzzleCompletado, which saves the solved state,
 * gives the player the key item and starts the boss cutscene. comprobarPuzzle restores the solved
 * look when the saved state is loaded.
 */
using System.Collections;
using UnityEngine;

public class GestorPuzzlePiano : GestorPuzzles{

	[SerializeField]	FadePuzzles fadePuzzle;
	[SerializeField] Canvas canvasPuzzle;
	[SerializeField] Transform eventsCamPos;
	[SerializeField] Transform eventsCamLookDir;
	[SerializeField] Transform itemLlave;
	[SerializeField] Transform contenedorTeclas;
	[SerializeField] GestorEventos cinematicaBoss;
	[SerializeField] AudioClip[] clipsPuzzle;

	[SerializeField] GameObject isaacSentado;
	[SerializeField] GameObject isaacMuerto;
	[SerializeField] GameObject rastroSangre;
	
	private EventosMapa eventosMapa;
	private BtnInteraccionAcciones fades;
	
	
	private BoxCollider colPuzzle;
	
	/// <summary>
	/// Gate read by every OprimirTecla key; while it is false, presses are ignored.
	/// </summary>
	public bool puzzleActivo;
	public int numActualSecuencia;
	public int fichasCorrectas;
	public AudioSource audioSource;
	
	public int[] temporalIdPuzzle = new int[3];
	
	void Awake(){
		
		colPuzzle=GetComponent<BoxCollider>();
		
		if (audioSource == null) {
			
		audioSource=GetComponent<AudioSource> ();	
			
		}
		
		
	}

    public override void entrarPuzzle()
    {
        fadePuzzle.fade(false, 2.0f);
        puzzleActivo = true;
        canvasPuzzle.enabled = true;
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarInterfazPj(true);
        // The look target sits 0.12 units below eventsCamLookDir along that transform's own up
        // axis.
        eventosMapa.switchEventCam(eventsCamPos.position, eventsCamLookDir.position - (eventsCamLookDir.up * 0.12f), 0f, false, false);
    }

    public override void comprobarPuzzle()
    {
        if (puzzleActivado == 1)
        {
            colPuzzle.enabled = false;
            isaacSentado.SetActive(false);
            rastroSangre.SetActive(true);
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


    void OnTriggerEnter(Collider col){
		if(col.CompareTag("Player")){
			
			eventosMapa= col.GetComponent<EventosMapa>();
			fades=col.GetComponent<BtnInteraccionAcciones>();
			
			// CinematicaPiano gets the same player components so its cutscene can move and restore
			// this player.
			CinematicaPiano cp = (cinematicaBoss.GetComponent<CinematicaPiano> ());
			
			cp.personajeTemp= col.GetComponent<EventosMapa>();
			cp.fades=col.GetComponent<BtnInteraccionAcciones>();
			cp.movPj=col.GetComponent<movAnimRbdy>();
			
		}
	}
	
	void OnTriggerExit(Collider col){
		
		if(col.CompareTag("Player")){
			
			puzzleActivo=false;
		}
	}
	
	
	public void reiniciarPuzzle(){
		
		puzzleActivo=false;
		fichasCorrectas=0;
		numActualSecuencia=0;

		fadePuzzle.fade(true, 1.0f);
		canvasPuzzle.enabled=false;
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);
		// Called with the last argument true, as at the end of the reward sequence, to leave the
		// event camera.
		eventosMapa.switchEventCam(Vector3.zero,Vector3.zero, 0f, false,true);
		
	}
	
	public void checkPuzzleLost(){
		
		StartCoroutine(yieldPuzzleLost());
	}
	
	private IEnumerator yieldPuzzleLost(){
		
		// Input stays closed for the full 3 s of feedback so no press can land during the reset;
		// the counts are cleared after the first second.
		puzzleActivo=false;
		
		canvasPuzzle.enabled=false;
		
		yield return new WaitForSeconds(1.0f);
		
		fichasCorrectas=0;
		numActualSecuencia=0;
		
		audioSource.PlayOneShot( clipsPuzzle[0]);


        fades.subtitulos ("Incorrect sequence.");
		
		yield return new WaitForSeconds(2.0f);

        puzzleActivo = true;

        canvasPuzzle.enabled = true;


    }
	
	public void puzzleCompletado(){
		
		StartCoroutine(yieldPuzzleCompletado());
	}
	
	private IEnumerator yieldPuzzleCompletado(){

		canvasPuzzle.enabled=false;
		puzzleActivo=false;
		
		// Moving the collider 100 units up takes it out of the player's reach at once, two seconds
		// before the collider itself is disabled.
		colPuzzle.center=new Vector3(colPuzzle.center.x, colPuzzle.center.y+100f, colPuzzle.center.z);
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdPuzzle[0],temporalIdPuzzle[1],temporalIdPuzzle[2]]=1;
		
		yield return new WaitForSeconds(2.0f);


        audioSource.PlayOneShot (clipsPuzzle[1]);

        fades.subtitulos ("Correct sequence.");
		
		colPuzzle.enabled=false;
		
		puzzleActivo=false;
		
		
		yield return new WaitForSeconds(10.0f);
		
		
		// The starting z is kept so the keyboard can slide back to where it was after the key item
		// is handed over.
		float startPosZ= contenedorTeclas.localPosition.z;
		
		
		audioSource.PlayOneShot (clipsPuzzle[2]);
		
		while(true){
			// Moves at 0.2 units per second along the container's up axis until its local z drops
			// to -0.25.
			contenedorTeclas.Translate (Vector3.up * Time.deltaTime *0.2f);
			
			if (contenedorTeclas.localPosition.z <= -0.25f){
				break;
			}
			yield return null;
		}
		
		
		yield return new WaitForSeconds(2.0f);
		
		
		
		fades.GetComponent<Inventario> ().tomarItem (itemLlave);
		
		audioSource.PlayOneShot (clipsPuzzle[2]);
		
		while(true){
			contenedorTeclas.Translate (Vector3.up * Time.deltaTime *(-0.2f));
			
			if (contenedorTeclas.localPosition.z >= startPosZ){
				break;
			}
			yield return null;
		}
		
		
		eventosMapa.switchEventCam(Vector3.zero,Vector3.zero, 0f, false,true);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);

        //BOSS ESPECIAL
        cinematicaBoss.activarEvento();
	}
	
	
	
}
