/*
 * Finishes the gate-slot puzzle. activarUltimaRanura locks the player and points the event camera
 * below reja3, then runs a sequence that raises three gates, removes the insignias placed in the
 * slot mechanisms and lights the insignias of two others. It then frees the player, changes the
 * door state and saves the puzzle as solved. comprobarPuzzle rebuilds that end state directly when
 * the saved value is 1.
 */
using System.Collections;
using UnityEngine;

public class GestorPuzzleRejas : GestorPuzzles{
	
	
	public Transform eventsCamPos;
	public Transform reja3;
	public MecanismoRanuraRejas[] controlRejas;
	public MecanismoRanuraRejas mecanismoActivo;
	
	public bool permitirActivacion;
	public bool comenzado;
	
	public Puertas puerta;
	
	public EventosMapa eventosMapa;
	public BtnInteraccionAcciones btnInteraccion;
	
	
	public int[] temporalIdPuzzle = new int[3];

    public override void entrarPuzzle(){

    }

    /// <summary>
    /// Entries 0, 2 and 4 are the gates, set straight to local y 8.2 rather than animated, and
    /// entries 5 and 6 carry insignias, so controlRejas needs at least seven entries.
    /// </summary>
    public override void comprobarPuzzle()
    {
        if (puzzleActivado == 1)
        {
            controlRejas[0].controlReja.localPosition = new Vector3(controlRejas[0].controlReja.localPosition.x, 8.2f, controlRejas[0].controlReja.localPosition.z);
            controlRejas[2].controlReja.localPosition = new Vector3(controlRejas[2].controlReja.localPosition.x, 8.2f, controlRejas[2].controlReja.localPosition.z);
            controlRejas[4].controlReja.localPosition = new Vector3(controlRejas[4].controlReja.localPosition.x, 8.2f, controlRejas[4].controlReja.localPosition.z);
            controlRejas[5].insignia.enabled = true;
            controlRejas[6].insignia.enabled = true;
            for (int i = 0; i < controlRejas.Length; i++)
            {
                controlRejas[i].boxCol.enabled = false;
            }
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






    public void activarUltimaRanura(){
		
		eventosMapa.restringirMovimiento(true);
		eventosMapa.deshabilitarInterfazPj(true);
		// The camera looks at a point 5 units below reja3 while the gates rise.
		eventosMapa.switchEventCam(eventsCamPos.position, reja3.position - Vector3.up*5, 0f, false,false);
		
		
		StartCoroutine(puzzleCompletado());
	}
	
	private IEnumerator puzzleCompletado(){
		
		yield return new WaitForSeconds(1.0f);
		
		controlRejas[0].rejasArribaCompletado ();
		controlRejas[2].rejasArribaCompletado ();
		controlRejas[4].rejasArribaCompletado ();
		
		for (int i = 0; i < controlRejas.Length;i++) {
			
			if (controlRejas[i].insigniaEnMecanismo != null) {
				Destroy(controlRejas[i].insigniaEnMecanismo.gameObject);
				
			}
		}

        controlRejas [5].insignia.enabled = true;
		controlRejas [6].insignia.enabled = true;
		//EMPIEZA LA CINEMATICA//
		
		yield return new WaitForSeconds(3f);
		
		
		eventosMapa.switchEventCam(eventsCamPos.position, reja3.position, 0f, false, true);
		eventosMapa.restringirMovimiento(false);
		eventosMapa.deshabilitarInterfazPj(false);
		
		// Setting estadoPuerta to 1 and re-enabling raycasts on the interaction button let the
		// player act on the door once the sequence ends.
		puerta.estadoPuerta=1;
		btnInteraccion.botonInteraccion.raycastTarget=true;
		
		
		ControlPersistencia.controlPersistencia.datosMapas[temporalIdPuzzle[0],temporalIdPuzzle[1],temporalIdPuzzle[2]]=1;
	}
	
}
