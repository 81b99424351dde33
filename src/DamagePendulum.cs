/*
 * Trigger on the pendulum blade: a Player contact takes an attack of 110 through RecibirAtaques,
 * and a PlaySound-tagged collider makes the linked pendulum play its sound.
 */
using UnityEngine;

public class DamagePendulum : MonoBehaviour {
	
	
	[SerializeField] OscilacionPendulo oscilacion;
	
	
	
	
	
	void OnTriggerEnter(Collider col){
		if(col.CompareTag("Player")){
			
			//LOGICA QUITAR VIDA
			col.GetComponent<RecibirAtaques>().recibirAtaque(110,0);
		}
		
		
		if(col.CompareTag("PlaySound")){
			if (oscilacion){
				
				oscilacion.playSound();
				
			}
			
		}
		
	}
	
}
