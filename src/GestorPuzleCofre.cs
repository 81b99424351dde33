using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chest combination lock: each dial (PCofre) stops on one of four numbers, 0 to 3 (its angle /
/// 90). When every dial shows its number in combinacion the chest opens and gives its item.
/// </summary>
public class GestorPuzleCofre : GestorPuzzles
{
    //DIRECCIONES DE ID: 0- Index Mapa, 1- Categoria (2 puzzles), 2- Slot
    public bool puzzleActivo;
    public PCofre[] cerraduras = new PCofre[3];
    public int[] combinacion = new int[3];
    public int[] temporalId = new int[3];

    [SerializeField] string[] subtitulosPuzzle;
    [SerializeField] AudioClip[] audiosPuzzle;
    public AudioSource audioSource;
    public GameObject objetoCamara;
    public GestorEscena ge;
    public FadePuzzles fadePuzzle;
    public Button botonSalir;
    public GameObject itemCofre;
    [SerializeField] BoxCollider colPuzzle;

    void Awake()
    {
        // Looked up here because GestorEscena.Start may call comprobarPuzzle before this Start.
        if (colPuzzle == null)
        {
            colPuzzle = GetComponent<BoxCollider>();
        }
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        puzzleActivo = false;
        objetoCamara.SetActive(false);

        if (ge == null)
        {
            ge = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();
        }
    }

    public override void entrarPuzzle()
    {
        ge.deshabilitarPersonajePuzzle();
        objetoCamara.SetActive(true);
        puzzleActivo = true;
        botonSalir.interactable = true;
        fadePuzzle.fade(false, 2f);
    }

    public override void comprobarPuzzle()
    {
        //puzzleActivado: 0 (cerrado), 1 (abierto)
        if (puzzleActivado == 1)
        {
            colPuzzle.enabled = false;
        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        temporalId[0] = num1;
        temporalId[1] = num2;
        temporalId[2] = num3;
    }

    /// <summary>
    /// Exit button of the chest's view.
    /// </summary>
    public void salirPuzzle()
    {
        fadePuzzle.fade(true, 1.2f);
        objetoCamara.SetActive(false);
        ge.habilitarPersonajePuzzle();
        puzzleActivo = false;
        ge.btnInteraccion.botonInteraccion.enabled = true;
    }

    /// <summary>
    /// Called by each dial when it stops. A dial still turning (another one) doesn't count yet:
    /// its gradosRotacion is only its target; it checks again when it stops.
    /// </summary>
    public void verificarCerradura()
    {
        // Once open, later dial stops do nothing.
        if (puzzleActivado == 1)
        {
            return;
        }

        int correctas = 0;
        for (int i = 0; i < cerraduras.Length; i++)
        {
            PCofre c = cerraduras[i];
            bool girando = c.rotar90 || c.rotar180 || c.rotar90Izquierda || c.rotar180Izquierda;
            // The stop angles sit near 0/90/180/270/360 (nudged ends like 1.2 or 358.2).
            int numero = Mathf.RoundToInt(c.gradosRotacion / 90f) % 4;
            if (!girando && numero == combinacion[i])
            {
                correctas++;
            }
        }

        if (correctas == cerraduras.Length)
        {
            puzzleActivado = 1;
            ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] = 1;
            StartCoroutine(accionesTerminadoPuzzle());
        }
    }

    IEnumerator accionesTerminadoPuzzle()
    {
        // The exit stays blocked while the chest opens.
        botonSalir.interactable = false;
        itemCofre.SetActive(true);
        audioSource.PlayOneShot(audiosPuzzle[0]);

        yield return new WaitForSeconds(2f);
        ge.player.GetComponent<Inventario>().tomarItem(itemCofre.transform);
        yield return new WaitForSeconds(0.5f);
        itemCofre.SetActive(false);
        audioSource.PlayOneShot(audiosPuzzle[1]);
        ge.btnInteraccion.subtitulos(subtitulosPuzzle[0]);
        salirPuzzle();
        // The chest leaves the button's queue and its trigger is moved out of reach, so it can't
        // be entered again this session.
        ge.btnInteraccion.resetActionObject();
        colPuzzle.center = new Vector3(colPuzzle.center.x, colPuzzle.center.y + 100, colPuzzle.center.z);
    }
}
