/*
 * Runs the arrow puzzle, which is viewed through its own camera. entrarPuzzle hides the character,
 * places ten arrows into fixed starting slots and fades in, and the slots then record each arrow's
 * direction. verificarPuzzle saves success once all ten target slots are correct. salirPuzzle
 * switches back to the main camera and marks every general slot free, and comprobarPuzzle reads
 * the saved value to disable the trigger collider of a solved puzzle.
 */
using UnityEngine;

public class GestorCondicionesPuz : GestorPuzzles{
	
	int auxcon;
	public BoxCollider colicionPuzzle;
	public GestorEscena ge;
	public Camera objetoCamara;
	public FadePuzzles fp;
	public HuecosPuzzle[] hpuzzle=new HuecosPuzzle[10];
	public DragFlechas[] flechasPuzzle= new DragFlechas[10];
	
	public HuecosPuzzle[] hGeneralPuzzle= new HuecosPuzzle[14];

	public int[] temporalId=new int[3];

	void Awake(){

		colicionPuzzle=GetComponent<BoxCollider>();
	}



	void Start () {
		objetoCamara.enabled=false;
		auxcon=0;
		if (ge==null){
			// Looked up by object name only when the reference was not assigned in the inspector.
			ge=  GameObject.Find("GestorEscena").GetComponent<GestorEscena>();
		}
	
	}
	
	public bool verificarPuzzle(){
		for (int i = 0; i < hpuzzle.Length; i++) {
			if(hpuzzle[i].direccioncorrecta){
				auxcon++;
				print(" pocicionescorrectas? ->"+auxcon);
			}
		}
		// Success needs exactly ten correct slots. With nine, for example, the counter is reset to
		// 0 so the next check counts from scratch.
		if (auxcon==10) {
			print (" puzzle resuelto ");
			puzzleActivado = 1;
			ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] = 1;
			return true;
		}else{
			auxcon=0;
			return false;
		}
	}

	public void inicioPuzzle(){
		for (int i = 0; i < 10; ++i) {

			switch (i){
			case 0:
				// Arrow i goes to a fixed general slot (2, 1, 3, 4, 6, 7, 8, 10, 11, 12 in order),
				// so slots 0, 5, 9 and 13 start empty.
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[2]);
				break;
			case 1:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[1]);
				break;
			case 2:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[3]);
				break;
			case 3:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[4]);
				break;
			case 4:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[6]);
				break;
			case 5:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[7]);
				break;
			case 6:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[8]);
				break;
			case 7:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[10]);
				break;
			case 8:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[11]);
				break;
			case 9:
				flechasPuzzle[i].posicionarFlecha(hGeneralPuzzle[12]);
				break;
			}
				
			
		
		}
	}

    public override void entrarPuzzle()
    {
        ge.deshabilitarPersonajePuzzle();
        inicioPuzzle();
        objetoCamara.enabled = true;
        ge.player.GetComponent<BtnInteraccionAcciones>().estadoCamaraPrincipal(false);
        ge.moverPersonajeFrentePuzzle();
        fp.fade(false, 2.0f);
    }

    public override void comprobarPuzzle()
    {
        if (ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] == 1)
        {
            puzzleActivado = 1;
            colicionPuzzle.enabled = false;
        }
        else
        {
            puzzleActivado = 0;
            colicionPuzzle.enabled = true;
        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        temporalId[0] = num1;
        temporalId[1] = num2;
        temporalId[2] = num3;
    }

    public void salirPuzzle(){

		fp.fade(true,1.0f);
		objetoCamara.enabled=false;
		ge.player.GetComponent<BtnInteraccionAcciones>().estadoCamaraPrincipal(true);
		ge.habilitarPersonajePuzzle ();
		for (int i = 0; i < hGeneralPuzzle.Length; ++i)
		{
		// Clears the occupied flag on all fourteen slots and leaves direccioncorrecta as it was.
		hGeneralPuzzle[i].estado=false;
		}
	}

}
