/*
 * Runs the four-lever puzzle. Entering switches to the puzzle camera and resets the levers. Each
 * lever click calls activarPalanca, which flips a fixed group of levers and locks input. Update
 * waits 2.2 s for the levers to move, then comprobarPalancas counts the ones whose lugar is
 * "arriba". Four of them save the solved flag in ControlPersistencia, show the open-door image and
 * start a 2.5 s timer that ends in salirPuzzle. armandoId must fill temporalId before
 * comprobarPuzzle or comprobarPalancas runs, since both index datosMapas with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestorPuzzlePalancas : GestorPuzzles
{
    protected int cantidadPalancasActivas;
    /// <summary>
    /// activarPalanca reads these by index 0 to 3 and comprobarPalancas counts them as a whole, so
    /// all four slots must hold a lever.
    /// </summary>
    public PpalancasCuarto[] palancas =new PpalancasCuarto[4];
    public bool moviendo;
    public float auxTiempo;
    protected float tiempoMovimiento;
    public bool activarEventoAbrirPuerta;
    public float auxTiempoAbriendoPuerta;
    protected float tiempoEventoAbrirPuerta;
    public AbrirPuertaPuzzle puerta;
    public GameObject objetoCamara;
    public FadePuzzles fadePuzzle;
    public Image imgPuertaAbierta;
    public Button btnSalirPuzzle;
    /// <summary>
    /// The three indices into ControlPersistencia datosMapas that hold this puzzle's solved flag,
    /// where 1 means solved.
    /// </summary>
    public int[] temporalId = new int[3];
    public GestorEscena ge;
    public AudioClip audiosPuerta;
    public AudioSource audioSource;
    [SerializeField] SphereCollider colPuzzle;


    private void Awake()
    {
        moviendo = false;
        // 2.2 s covers a lever travel of about 82 degrees at the 40 degrees per second set in
        // PpalancasCuarto, so the count runs after the levers stop.
        tiempoMovimiento = 2.2f;
        tiempoEventoAbrirPuerta = 2.5f;
        objetoCamara.SetActive(false);
        audioSource = GetComponent<AudioSource>();

        if (ge == null)
        {
            // Runs only when ge is not set in the inspector; the lookup needs an active object
            // named GestorEscena holding a GestorEscena component.
            ge = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();
        }

        if (colPuzzle == null)
        {
            colPuzzle = GetComponent<SphereCollider>();
        }
    }
    
    private void Update()
    {
        if (moviendo == true)
        {
            auxTiempo += Time.deltaTime;

            // After a solve moviendo stays true, so this keeps firing every 2.2 s, but
            // comprobarPalancas then returns at once because puzzleActivado is 1.
            if (auxTiempo > tiempoMovimiento)
            {
                comprobarPalancas();
                auxTiempo = 0;
            }

        }

        if (activarEventoAbrirPuerta == true)
        {
            auxTiempoAbriendoPuerta += Time.deltaTime;

            if (auxTiempoAbriendoPuerta > tiempoEventoAbrirPuerta)
            {
                // By now puzzleActivado is already 1, so this call changes nothing and the timer
                // simply leads to salirPuzzle.
                comprobarPalancas();
                auxTiempoAbriendoPuerta = 0;
                activarEventoAbrirPuerta = false;
                salirPuzzle();
            }
        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        this.temporalId[0] = num1;
        this.temporalId[1] = num2;
        this.temporalId[2] = num3;
    }

    public override void entrarPuzzle()
    {
        ge.deshabilitarPersonajePuzzle();
        reiniciarPuzzle();
        objetoCamara.SetActive(true);
        ge.movimientosPj.setInvisible(false);
        fadePuzzle.fade(false, 2.0f);
    }

    public override void comprobarPuzzle()
    {
        // A stored 1 means the puzzle is already solved: the trigger collider is disabled and
        // lucesPalancas(false) gives every bulb the green material; otherwise every bulb goes red.
        if (ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] == 1)
        {
            puzzleActivado = 1;
            colPuzzle.enabled = false;
            foreach (PpalancasCuarto p in palancas)
            {
                p.lucesPalancas(false);
            }
        }
        else
        {
            puzzleActivado = 0;
            foreach (PpalancasCuarto p in palancas)
            {
                p.lucesPalancas(true);
            }
        }
    }

    //Esta funcion comprueba si todas las palancas estan arriba
    public void comprobarPalancas()
    {
        
        if (puzzleActivado != 1)
        {
            // The count is reset on each call so it reflects only the current lever positions;
            // with three levers up it reaches 3, takes the else branch and hands control back.
            cantidadPalancasActivas = 0;

            foreach (PpalancasCuarto p in palancas)
            {
                if (p.lugar == "arriba")
                {
                    cantidadPalancasActivas++;
                }
            }

            if (cantidadPalancasActivas == 4)
            {
                ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] = 1;
                // Also writes the fixed slot 0,0,1 alongside this puzzle's own slot.
                ControlPersistencia.controlPersistencia.datosMapas[0, 0, 1] = 1; //El camino del patio
                puzzleActivado = 1;
                mostrarImagenPuerta();
                // Moves the trigger 100 units up rather than disabling it as comprobarPuzzle does.
                colPuzzle.center = new Vector3(colPuzzle.center.x, colPuzzle.center.y + 100, colPuzzle.center.z);
                ge.movimientosPj.setInvisible(true);
                ge.moverPersonajeFrentePuzzle();
            }
            else
            {
                // Unlocks activarPalanca and the exit button only while the puzzle is still
                // unsolved.
                moviendo = false;
                btnSalirPuzzle.interactable = true;
            }
        }
    }

    //Esta función las palancas segun el id de la palanca...
    public void activarPalanca(int idPalanca)
    {
        // Ignores clicks while a previous flip is still waiting for its 2.2 s check.
        if (moviendo == false)
        {
            moviendo = true;
            btnSalirPuzzle.interactable = false;

            // The ids select overlapping groups: 1 flips levers 0, 2 and 3; 2 flips 1 and 2; 3
            // flips 2 and 0; 4 flips 3 and 0. Any other id flips nothing but still locks input
            // until the next check.
            switch (idPalanca)
            {
                case 1:
                    palancas[0].activar();
                    palancas[2].activar();
                    palancas[3].activar();
                    break;

                case 2:
                    palancas[1].activar();
                    palancas[2].activar();
                    break;

                case 3:
                    palancas[2].activar();
                    palancas[0].activar();
                    break;

                case 4:
                    palancas[3].activar();
                    palancas[0].activar();
                    break;
            }
        }
    }

    /// <summary>
    /// Each lever moves to the start position chosen by its own id, as set in
    /// PpalancasCuarto.reiniciarPalancas.
    /// </summary>
    public void reiniciarPuzzle()
    {
        foreach (PpalancasCuarto p in palancas)
        {
            p.reiniciarPalancas();
        }
    }

    public void salirPuzzle()
    {
        fadePuzzle.fade(true, 1.0f);
        objetoCamara.SetActive(false);
        ge.habilitarPersonajePuzzle();
        ge.movimientosPj.setInvisible(true);
    }

    /// <summary>
    /// Setting activarEventoAbrirPuerta starts the 2.5 s timer in Update that closes the puzzle.
    /// </summary>
    public void mostrarImagenPuerta()
    {
        imgPuertaAbierta.enabled = true;
        activarEventoAbrirPuerta = true;
        audioSource.Play();
    }
}
