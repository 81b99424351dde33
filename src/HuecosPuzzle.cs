/*
 * Slot of the arrow puzzle. estado marks it occupied, and direccioncorrecta records whether the
 * placed arrow points the way named in direccionCorrectaHueco. GestorCondicionesPuz counts those
 * flags to decide success.
 */
using UnityEngine;

public class HuecosPuzzle : MonoBehaviour {
	
	public bool estado;
	public bool direccioncorrecta;
	public string direccionCorrectaHueco;
	public bool arriba,abajo,izquierda,derecha;
	public HuecosPuzzle[] hAdyacentes= new HuecosPuzzle[4];
	public DragFlechas flechaactual;

	// Use this for initialization
	void Start () {
		direccioncorrecta=false;
	}
	
	
	public bool verificarEstado(){
		if(estado==false){
			return false;
		}else{
			return true;
		}
	}
	
	
	public void verificarDireccion(string sentidoFlecha){
		print("verifique direccion ->"+sentidoFlecha+" ** "+direccionCorrectaHueco);
		if(direccionCorrectaHueco==sentidoFlecha ){
			direccioncorrecta=true;
			print("esta direccionaca es correcta -> "+direccioncorrecta);
		}else{
			direccioncorrecta=false;
		}
		
	}

	/// <summary>
	/// Records the arrow only when estado is already true, so the caller must mark the slot
	/// occupied first.
	/// </summary>
	public void ocuparHueco(DragFlechas flecha){
		if (estado==true) {
			flechaactual=flecha;
		}
	}
	
	public void liberarHueco(){
		estado=false;
		direccioncorrecta=false;
	}


}
