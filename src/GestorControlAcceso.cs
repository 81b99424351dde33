/*
 * Runs a three-digit keypad puzzle that opens a two-leaf gate. entrarPuzzle shows the canvas,
 * locks and hides the player and moves the event camera to the keypad. PulsarTeclas keys append to
 * secuenciaDigitada and raise numDigito, and they call verificarSecuencia on the third digit. A
 * wrong code clears the input and the lit digits and then reopens input. The right code unlocks
 * puertaBloqueada, writes 1 into persistence at temporalIdPuzzle, gives the player back control
 * and slides the gate leaves apart.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GestorControlAcceso : GestorPuzzles
{
    /// <summary>
    /// One renderer array per digit position, indexed by each key's indexDigito; PulsarTeclas
    /// lights entry indexDigito in the array matching the digit's position.
    /// </summary>
    public MeshRenderer[]  rendDigito1, rendDigito2, rendDigito3;
    public int numDigito;
    /// <summary>
    /// While false, PulsarTeclas ignores clicks.
    /// </summary>
    public bool puzzleActivo;
    public string secuenciaDigitada, secuenciaCorrecta;

    [SerializeField] private Transform eventsCamPos,eventsCamLookDir, izquierda, derecha;
    [SerializeField] private Canvas canvasPuzzle;
    [SerializeField] private Puertas puertaBloqueada;
    private FadePuzzles fadePuzzle;
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    private BoxCollider colPuzzle;

    public AudioClip[] audiosPuzzle;
    public AudioSource audioSource;

    /// <summary>
    /// The three indices into datosMapas used by puzzleCompletado; armandoId must fill them before
    /// the puzzle is solved.
    /// </summary>
    public int[] temporalIdPuzzle = new int[3];

    private void Awake()
    {
        colPuzzle = GetComponent<BoxCollider>();
        audioSource = GetComponent<AudioSource>();
        fadePuzzle = canvasPuzzle.GetComponentInChildren<FadePuzzles>();
    }
    
    public override void entrarPuzzle()
    {
        puzzleActivo = true;
        fadePuzzle.fade(false, 2f);
        canvasPuzzle.enabled = true;

        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.invisiblePj(true);

        eventosMapa.switchEventCam(eventsCamPos.position, eventsCamLookDir.position, 0f, false, false);
    }

    public override void comprobarPuzzle()
    {
        // When puzzleActivado is 1, the trigger is switched off so the keypad cannot be entered
        // again.
        if (puzzleActivado == 1)
        {
            colPuzzle.enabled = false;
        }
    }

    public override void armandoId(int num1, int num2, int num3)
    {
        temporalIdPuzzle[0] = num1;
        temporalIdPuzzle[1] = num2;
        temporalIdPuzzle[2] = num3;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            fades = col.GetComponent<BtnInteraccionAcciones>();
        }
    }

    public void pausePuzzle()
    {
        fadePuzzle.fade(true, 1f);
        puzzleActivo = false;
        canvasPuzzle.enabled = false;
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.invisiblePj(false);
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 5f, false, true);
        fades.botonInteraccion.enabled = true;
    }

    public void verificarSecuencia()
    {
        // Input is blocked right away. Only the wrong-code path turns it back on, after its two
        // one-second waits.
        puzzleActivo = false;
        if(secuenciaDigitada == secuenciaCorrecta)
        {
            puzzleCompletado();
        }
        else
        {
            StartCoroutine(yieldSecuenciaErronea());
        }
    }

    private IEnumerator yieldSecuenciaErronea()
    {
        // These are reset before waiting, so the next attempt starts at digit one; numDigito at 0
        // also lets PulsarTeclas accept presses again.
        secuenciaDigitada = string.Empty;
        numDigito = 0;
        yield return new WaitForSeconds(1f);

        //audio
        audioSource.PlayOneShot(audiosPuzzle[1]);

        yield return new WaitForSeconds(1f);
 
        // The loop length comes from rendDigito1, so rendDigito2 and rendDigito3 need at least as
        // many entries.
        for (int i = 0; i < rendDigito1.Length; i++)
        {
            rendDigito1[i].enabled = false;
            rendDigito2[i].enabled = false;
            rendDigito3[i].enabled = false;
        }
        puzzleActivo = true;
    }

    public void puzzleCompletado()
    {
        puertaBloqueada.debloquearPuerta();
        ControlPersistencia.controlPersistencia.
            datosMapas[temporalIdPuzzle[0], temporalIdPuzzle[1], temporalIdPuzzle[2]] = 1;
        canvasPuzzle.enabled = false;
        // The trigger is not disabled here; instead its center is lifted 100 units, away from
        // where the player stands.
        colPuzzle.center = new Vector3(colPuzzle.center.x,colPuzzle.center.y + 100,colPuzzle.center.z);

        fades.resetActionObject();

        StartCoroutine(yieldPuzzleCompletado());
    }
    
    private IEnumerator yieldPuzzleCompletado()
    {
        // Audio runs in sequence: clip 0 after one second, clip 3 one second later, then clip 4 as
        // the gate starts moving.
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(audiosPuzzle[0]);

        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(audiosPuzzle[3]);

        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.invisiblePj(false);
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0f, false, true);

        StartCoroutine(abrirPuerta());
    }
    private IEnumerator abrirPuerta()
    {
        // Each frame moves the right leaf +x and the left leaf −x in local space at one unit per
        // second. This continues until the right leaf's local x reaches 0.99, and then both are
        // snapped to ±0.99 on x. Starting from x = 0, that takes about 0.99 seconds.
        yield return new WaitForSeconds(1.5f);
        audioSource.PlayOneShot(audiosPuzzle[4]);

        while (true)
        {
            derecha.Translate(Vector3.right * Time.deltaTime * 1f, Space.Self);
            izquierda.Translate(Vector3.right * Time.deltaTime * -1f, Space.Self);
            if (derecha.localPosition.x>= 0.99f)
            {
                derecha.localPosition = new Vector3(0.99f, derecha.localPosition.y, derecha.localPosition.z);
                izquierda.localPosition = new Vector3(-0.99f, derecha.localPosition.y, derecha.localPosition.z);
                yield break;
            }
            yield return null;
        }
    }
}
