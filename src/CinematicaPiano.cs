/*
 * Runs the cutscene that follows the piano puzzle. activarEvento fades the screen, locks the
 * player and loads a cinematic scene. After a fixed time, terminarEvento unloads that scene, swaps
 * the seated figure for the dead one with its blood trail, summons the boss and re-enables
 * enemies. GestorPuzzlePiano fills in personajeTemp, movPj and fades when the player enters its
 * trigger, so activation must come after that.
 */
using System.Collections;
using UnityEngine;

public class CinematicaPiano : GestorEventos{
	
	public EventosMapa personajeTemp;
	public movAnimRbdy movPj;
	public BtnInteraccionAcciones fades;
	
	[SerializeField] GameObject isaacSentado;
	[SerializeField] GameObject isaacMuerto;
	[SerializeField] GameObject rastroSangre;
	
	private float duracionEvento;
	public int[] temporalIdEvento = new int[3];
	
	public GestorCargaEscenas gce;

	void Awake(){
		// Length of the cinematic in seconds. The timer starts 1.4 s after activation, so the
		// scene ends about 39.4 s after activarEvento.
		duracionEvento=38.0f;
	}
	
	
	private IEnumerator eventoActivo(){
		
		yield return new WaitForSeconds(duracionEvento);
		
		terminarEvento();
	}
	
	
	public override void activarEvento(){

        StartCoroutine(yieldActivarEvento());

    }
	
	public override void verificarEvento(){
		
		
	}
	
	public override void terminarEvento(){

        // Zeroing both y values keeps the direction horizontal, so the player turns to face the
        // dead figure without tilting.
        movPj.transf.rotation = Quaternion.LookRotation(new Vector3(isaacMuerto.transform.position.x, 0, isaacMuerto.transform.position.z) - new Vector3(movPj.transf.position.x, 0, movPj.transf.position.z));

        gce.ge.ga.accionSalirCinematica ();
		gce.cerrarEscena("CinematicPiano2"); //DESCARGA LA ESCENA
		personajeTemp.offVisualComponentsCinematic(true);
		fades.fadeCArgarEscena(false,1.6f);
		personajeTemp.restringirMovimiento(false);
		gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();
		isaacSentado.SetActive(false);
		isaacMuerto.SetActive(true);
		rastroSangre.SetActive(true);
		gce.ge.invocarBoss(); //HABILITAR BOSS
		personajeTemp.deshabilitarEnemigos(false);
		gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();

        // Enemies stay passive for 3 s after the boss appears, and then
        // moverEnemigosNoAtacar(false) releases them.
        StartCoroutine(yieldBossAttack());
    }
	
	
	public override void armandoEventoId(int num1, int num2, int num3){
		temporalIdEvento[0]=num1;
		temporalIdEvento[1]=num2;
		temporalIdEvento[2]=num3;
	}
	
	public override void interaccionProyectil()
    {



    }





    private IEnumerator yieldActivarEvento()
    {
        fades.fadeCArgarEscena(true, 1.5f);
        personajeTemp.restringirMovimiento(true);
        personajeTemp.deshabilitarEnemigos(true);
        yield return new WaitForSeconds(1.4f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(53); //CARGA LEVEL ART

        gce.ge.ga.accionAudioEntrarCinematica();

    }

    private IEnumerator yieldBossAttack()
    {
        yield return new WaitForSeconds(3.0f);
        personajeTemp.moverEnemigosNoAtacar(false);
    }







}
