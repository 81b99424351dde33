/*
 * Runs a gear-alignment puzzle. Entering it resets the gears, switches to a puzzle camera, hands
 * control away from the character and fades the view; leaving reverses those steps. Each
 * verificarPuzzle call counts the gears in correct position, and once all four are correct a
 * coroutine plays the mechanism, gives the key item to the player's inventory and exits. The
 * puzzle also writes 1 into persistent map data at the three-part id stored by armandoId, so that
 * id must be set before the puzzle is solved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GestorPuzzleComedor : GestorPuzzles
{
    //DIRECCIONES DE ID, EJ.: 0-0-0 , 1-1-1 , 2-2-2 , 3-2-0
    //0- Index Bioma, 1- Map, 2- Index Coleccionable (empiezan todos desde 0)
    public bool moviendoEngranajes;
    public bool puzzleActivo;
    /// <summary>
    /// Exactly four gears are expected: verificarPuzzle needs a count of 4, and reiniciarPuzzle
    /// addresses indexes 0 to 3 directly.
    /// </summary>
    public RotacionPuzzle[] engranajes = new RotacionPuzzle[4];
    /// <summary>
    /// Holds the bioma, map and collectible indexes; on success they index datosMapas.
    /// </summary>
    public int[] temporalId = new int[3];

    //REFERENCIAS POR CODIGO
    [SerializeField] string[] subtitulosPuzzle;
    [SerializeField] AudioClip[] audiosPuzzle;
    public AudioSource audioSource;
    public GameObject objetoCamara;
    public GestorEscena ge;
    public Image fadePuzzle;
    public Button botonSalir;
    public Animator anim;
    public GameObject itemLLave;
    [SerializeField] BoxCollider colPuzzle;

    void Awake()
    {
        // Looked up here because GestorEscena.Start may call comprobarPuzzle before this Start.
        if (colPuzzle == null)
        {
            colPuzzle = GetComponent<BoxCollider>();
        }
    }

    void Start()
    {
        //Defaults
        puzzleActivo = false;
        moviendoEngranajes = false;

        //Set up & Reinicios
        comprobarPuzzle();
        objetoCamara.SetActive(false);

        //Usa esto cuando NO lo instancias
        if (ge == null)
        {
            ge = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();
        }
        audioSource = GetComponent<AudioSource>();
    }

    public override void entrarPuzzle()
    {

        reiniciarPuzzle();
        //Deshabilitar el Control de Personaje
        ge.deshabilitarPersonajePuzzle();
        objetoCamara.SetActive(true);
        puzzleActivo = true;
        fadePuzzle.GetComponent<FadePuzzles>().fade(false, 2f);
    }

    public override void comprobarPuzzle()
    {
        //PuzzleActivo: 0 (no completado), 1 (completado)
        if (puzzleActivado == 1)
        {
            // A completed puzzle turns off its collider so it cannot be entered again; otherwise
            // the gears are reset to their start positions.
            colPuzzle.enabled = false;
        }
        else
        {
            reiniciarPuzzle();
        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        temporalId[0] = num1;
        temporalId[1] = num2;
        temporalId[2] = num3;
    }

    public void salirPuzzle()
    {
        fadePuzzle.GetComponent<FadePuzzles>().fade(true, 1.2f);
        objetoCamara.SetActive(false);
        ge.habilitarPersonajePuzzle();
        puzzleActivo = false;
        ge.btnInteraccion.botonInteraccion.enabled = true;
    }

    public void reiniciarPuzzle()
    {
        // i runs from 0 through Length (4): i = 0 matches no case, and 1 to 4 place gears 0 to 3
        // at positions 1, 2, 3 and 2.
        for (int i = 0; i <= engranajes.Length; i++)
        {
            switch (i)
            {
                case 1:
                    engranajes[0].posicionarManualmente(1);
                    break;
                case 2:
                    engranajes[1].posicionarManualmente(2);
                    break;
                case 3:
                    engranajes[2].posicionarManualmente(3);
                    break;
                case 4:
                    engranajes[3].posicionarManualmente(2);
                    break;
            }
        }
        // Turned back on here because accionesTerminadoPuzzle disables the exit button.
        botonSalir.interactable = true;
    }

    public void verificarPuzzle()
    {
        int verificacion = 0;
        for (int i = 0; i < engranajes.Length; i++)
        {
            if (engranajes[i].posicionCorrecta == true)
            {
                verificacion++;
            }
        }
        // Any count below 4 keeps the puzzle open; for example, 3 correct gears leave
        // moviendoEngranajes false.
        if (verificacion < 4)
        {
            moviendoEngranajes = false;
        }
        else
        {
            moviendoEngranajes = true;
            StartCoroutine(accionesTerminadoPuzzle());
            // Marks this collectible slot with 1, using whatever id armandoId last stored.
            ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] = 1;
        }
    }
    IEnumerator accionesTerminadoPuzzle()
    {
        botonSalir.interactable = false;
        itemLLave.SetActive(true);
        audioSource.PlayOneShot(audiosPuzzle[0]);

        anim.SetBool("ActivarMecanismo", true);
        // Waits 5.5 s for the mechanism animation before the key goes into the inventory, then
        // waits another 0.5 s before hiding it.
        yield return new WaitForSeconds(5.5f);
        ge.player.GetComponent<Inventario>().tomarItem(itemLLave.transform);
        yield return new WaitForSeconds(0.5f);
        itemLLave.SetActive(false);
        audioSource.PlayOneShot(audiosPuzzle[1]);
        ge.btnInteraccion.subtitulos(subtitulosPuzzle[0]);
        salirPuzzle();
        // Instead of disabling the collider, this lifts its center 100 units on y, which moves the
        // trigger volume away from the player.
        colPuzzle.center = new Vector3(colPuzzle.center.x, colPuzzle.center.y + 100, colPuzzle.center.z);
    }
}
