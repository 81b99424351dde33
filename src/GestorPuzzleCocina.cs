/*
 * Runs the kitchen puzzle around PuzzleCocina. entrarPuzzle finds the player's puzzle canvas,
 * links PuzzleCocina and the levers back to this object, resets the dials and calls inicioPuzzle,
 * which locks the door, plays the opening camera shots and starts the smoke overlay. PuzzleCocina
 * then calls terminarPuzzle when solved, or tiempoTerminado when its timer hits zero; completado
 * and gameOver carry that outcome to the running coroutines. A solve writes 1 into the persistence
 * grid at temporalId, which comprobarPuzzle reads back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GestorPuzzleCocina : GestorPuzzles
{
    public GestorEscena ge;
    private Canvas uiCocinaPuzzle;
    private RawImage humo;
    private GameObject panelIndicadores; 
    public PuzzleCocina pc;
    public AccionesCamaraCocina accionesCamara;

    private Puertas puestaAbloquear;

    private GameObject playerC;
    private bool accionCamara;
    private bool gameOver;

    public AudioClip[] audiosPuzzle;
    [SerializeField]
    private string subtituloPuzzle;
    public AudioSource audioSource;
    public BtnInteraccionAcciones btnInteraccion;
    public EventosMapa eventosMapa;

    public bool completado;

    public int[] temporalId = new int[3];

    public LlavesPuzzlecocina[] llaves = new LlavesPuzzlecocina[3];
    // Start is called before the first frame update
    void Start()
    {
        // Start reads ge directly, so it must be set in the inspector; only entrarPuzzle falls
        // back to finding GestorEscena by name.
        puestaAbloquear = ge.posicionPuertas[0];
        audioSource = GetComponent<AudioSource>();
    }
    public override void entrarPuzzle()
    {
        if (ge == null)
        {
            ge = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();
        }
        playerC = ge.player;
        // Child 0 of the canvas is taken as the indicator panel and child 1 as the smoke image, so
        // that order matters.
        uiCocinaPuzzle = playerC.GetComponent<BtnInteraccionAcciones>().allCanvas.transform.Find("CanvasPuzzleCocina").GetComponent<Canvas>();
        panelIndicadores = uiCocinaPuzzle.transform.GetChild(0).gameObject;
        humo = uiCocinaPuzzle.transform.GetChild(1).GetComponent<RawImage>();
        btnInteraccion = ge.btnInteraccion;
        eventosMapa = ge.eventosMapaPj;
        if (uiCocinaPuzzle)
        {
            pc = uiCocinaPuzzle.GetComponentInChildren<PuzzleCocina>();
            pc.gpCocina = this;
        }
        // Each llaves entry must be assigned; each one gets this PuzzleCocina and has its collider
        // switched on.
        for(int i=0; i<llaves.Length;i++)
        {
            llaves[i].activadorLLaves = pc;
            llaves[i].GetComponent<BoxCollider>().enabled = true;
        }

        pc.reiniciarPuzzle();
        inicioPuzzle();
    }

    public override void comprobarPuzzle()
    {
        if (ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] == 1)
        {
            puzzleActivado = 1;
        }
        else
        {
            puzzleActivado = 0;
        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        temporalId[0] = num1;
        temporalId[1] = num2;
        temporalId[2] = num3;
    }

    public void inicioPuzzle()
    {
        accionCamara = true;
        pc.efectoDerecha.enabled = true;
        pc.efectoIzquierda.enabled = true;
        ge.deshabilitarPersonajePuzzle();
        StartCoroutine(efectuarAccionesCamara());
        puestaAbloquear.estadoPuerta = 0;
        uiCocinaPuzzle.enabled = true;
        StartCoroutine(humoVeneno());

    }

    public void terminarPuzzle()
    {
        accionCamara = false;
        // completado turns humoVeneno from thickening the smoke to clearing it, and stops the
        // voice line at the end of the closing shots.
        completado = true;
        StartCoroutine(efectuarAccionesCamara());
        puestaAbloquear.estadoPuerta = 1;
        panelIndicadores.SetActive(false);
        pc.efectoDerecha.enabled = false;
        pc.efectoIzquierda.enabled = false;
        for (int i = 0; i < llaves.Length; i++)
        {
            llaves[i].GetComponent<BoxCollider>().enabled = false;
        }
        ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] = 1;
    }
    public void tiempoTerminado()
    {
        // gameOver makes humoVeneno stop on its next frame, leaving the smoke at its current
        // opacity.
        ge.player.GetComponent<RecibirAtaques>().recibirAtaque(100,1);
        uiCocinaPuzzle.enabled = false;
        gameOver = true;
        accionesCamara.camara.SetActive(false);
    }

    IEnumerator efectuarAccionesCamara()
    {
        ge.deshabilitarPersonajePuzzle();
        // The opening plays shots 4 and 5 over 5 seconds, and the closing plays 1, 4 and 5 over
        // 7.5 seconds; the main camera and player control return only after the last wait.
        if (accionCamara)
        {
            ge.player.GetComponent<BtnInteraccionAcciones>().estadoCamaraPrincipal(false);
            accionesCamara.posicionar(4, false);
            yield return new WaitForSeconds(2.5f);
            accionesCamara.posicionar(5, false);
            yield return new WaitForSeconds(2.5f);
        }
        else
        {
            ge.player.GetComponent<BtnInteraccionAcciones>().estadoCamaraPrincipal(false);
            accionesCamara.posicionar(1, true);
            yield return new WaitForSeconds(2.5f);
            accionesCamara.posicionar(4, true);
            yield return new WaitForSeconds(2.5f);
            accionesCamara.posicionar(5, true);
            yield return new WaitForSeconds(2.5f);
        }
        ge.player.GetComponent<BtnInteraccionAcciones>().estadoCamaraPrincipal(true);
        ge.habilitarPersonajePuzzle();
        if (!completado)
        {
            audioSource.PlayOneShot(audiosPuzzle[0]);
            btnInteraccion.subtitulos(subtituloPuzzle);
        }
    }
    IEnumerator humoVeneno()
    {
        while (true)
        {
            // At 60 fps offset is about 0.00033, so each frame the texture drifts right by 1.5
            // times that and down by it.
            float offset = Time.deltaTime * 0.02f;
            humo.uvRect = new Rect(humo.uvRect.x + offset * 1.5f , humo.uvRect.y - offset, humo.uvRect.width, humo.uvRect.height);
            
            if (humo.color.a < 1 && !completado)
            {
                // Opacity gains 0.02 per second while unsolved, taking 50 seconds from clear to
                // full; once solved it loses 0.075 per second, about 13.3 seconds from full to
                // gone.
                humo.color = new Color(humo.color.r, humo.color.g, humo.color.b, humo.color.a + 0.02f * Time.deltaTime);
            }
            if (completado)
            {
                humo.color = new Color(humo.color.r, humo.color.g, humo.color.b, humo.color.a - 0.075f * Time.deltaTime);
            }
            if (humo.color.a <= 0 && completado)
            {
                uiCocinaPuzzle.enabled = false;
                break;
            }
            if (gameOver)
            {
                break;
            }
            yield return null;
        }
    }
}
