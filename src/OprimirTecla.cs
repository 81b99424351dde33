/*
 * Makes one piano key clickable. Start adds a PointerDown entry to the object's EventTrigger, and
 * each accepted press plays the note, animates the key and reports to the GestorPuzzlePiano found
 * in its parents.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class OprimirTecla : MonoBehaviour{
	
	private GestorPuzzlePiano managerPuzzle;

	private Transform tr;
	
	[SerializeField] int[] ordenEnSecuencia;
	[SerializeField] AudioClip sonidoNota;
	
	bool presionando;
	
	void Awake(){
		
		managerPuzzle= GetComponentInParent<GestorPuzzlePiano>();
		tr=GetComponent<Transform>();
	}
	
	
	void Start(){
		
		
		
		EventTrigger trigger = GetComponent<EventTrigger> ();
		
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener((data) => { OnClickDelegate((PointerEventData)data); });
		
		
		
		trigger.triggers.Add(entry);
		
		
		
	}
	
	
	public void OnClickDelegate(PointerEventData data){
		
		
		if (managerPuzzle.puzzleActivo == false)
			return;
		
		if(!presionando){
			StartCoroutine (activarFicha());
		}
		
	}

	
	private IEnumerator activarFicha(){
		
		managerPuzzle.numActualSecuencia ++;
		
		presionando=true;
		
		managerPuzzle.audioSource.PlayOneShot (sonidoNota);
		
		int direccion= 1;

		while(true){
			
			// Tilts at 38 degrees per second until the angle passes 274, then back until it is
			// under 271, where it snaps to 270.
			tr.Rotate (Vector3.right, 38.0f * Time.deltaTime * direccion);
			
			if(tr.eulerAngles.x> 274f && direccion == 1){
				direccion= -1;
			}
			
			
			if(tr.eulerAngles.x < 271f && direccion == -1){
				
				direccion=1;
				tr.eulerAngles=new Vector3(270f,tr.eulerAngles.y,tr.eulerAngles.z);
				presionando=false;
				
				// ordenEnSecuencia holds the two sequence positions this key belongs to. For
				// example, a key set to 2 and 5 scores only when it is the second or fifth press.
				if (managerPuzzle.numActualSecuencia == ordenEnSecuencia[0] || managerPuzzle.numActualSecuencia == ordenEnSecuencia[1]){
					managerPuzzle.fichasCorrectas ++;
				}
				
				// After seven presses, all seven must have scored to win; any miss sends the
				// player to checkPuzzleLost.
				if(managerPuzzle.numActualSecuencia >=7 ){
					if (managerPuzzle.fichasCorrectas==7){
						managerPuzzle.puzzleCompletado();
					}
					else {
						managerPuzzle.checkPuzzleLost();
					}
				}
				break;
			}
			yield return null;
		}
		
	}
	
	
}
