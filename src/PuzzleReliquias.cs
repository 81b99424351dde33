/*
 * Manages the relic puzzle made of rotating GirarFicha tiles found among its children.
 * entrarPuzzle activates the tiles, shows the canvas, locks and hides the player and moves the
 * camera; on the first entry it also plays an opening clip with a subtitle. Tiles update
 * fichasCorrectas and call puzzleCompletado at six. That call writes the completion flags to
 * persistence and, two seconds later, moves the trigger away and starts cinematicaReja.
 * comprobarPuzzle restores the solved look when puzzleActivado is already 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PuzzleReliquias : GestorPuzzles
{
    /// <summary>
    /// Read by every tile; while false, drags are ignored.
    /// </summary>
    public bool PuzzleActivo;
    public int[] temporalIdPuzzle = new int[3];

    /// <summary>
    /// Shared lock set by whichever tile is turning, so only one tile turns at a time.
    /// </summary>
    public bool moviendoFicha;
    public Transform eventsCamPos;
    public Transform eventsCamLookDir;
    public CinematicaGpasilloReja cinematicaReja;

    public Canvas canvasPuzzle;
    [SerializeField] private AudioClip[] audiosPuzzle;
    [SerializeField] private string subtituloPuzzle;
    private FadePuzzles fadePuzzle;

    private GirarFicha[] fichas;
    public int fichasCorrectas;
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    private BoxCollider colPuzzle;
    private AudioSource audioS;
    /// <summary>
    /// Set after the first entry so the opening clip and subtitle play only once for this instance.
    /// </summary>
    private bool guionPolicia;

    private void Awake()
    {
        fichas = GetComponentsInChildren<GirarFicha>();
        colPuzzle = GetComponent<BoxCollider>();
        audioS = GetComponent<AudioSource>();
        fadePuzzle = canvasPuzzle.GetComponentInChildren<FadePuzzles>();
    }

    public override void entrarPuzzle()
    {
        PuzzleActivo = true;
        canvasPuzzle.enabled = true;

        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.invisiblePj(true);

        eventosMapa.switchEventCam(eventsCamPos.position, eventsCamLookDir.position, 0f, false, false);

        fadePuzzle.fade(false, 2f);

        if (!guionPolicia)
        {
            audioS.PlayOneShot(audiosPuzzle[0]);
            fades.subtitulos(subtituloPuzzle);
            guionPolicia = true;
        }
    }

    public override void comprobarPuzzle()
    {
        if (puzzleActivado == 1)
        {
            colPuzzle.enabled = false;
            // Each tile turns by its own anguloCorrectoFinal to show the solved layout without
            // replaying the turns.
            for (int i = 0; i < fichas.Length; i++)
            {
                fichas[i].verificarPuzzleCompletado();
            }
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

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // Leaving the trigger deactivates the puzzle, so the tiles stop accepting drags.
            PuzzleActivo = false;
        }
    }

    public void pausePuzzle()
    {
        PuzzleActivo = false;
        fadePuzzle.fade(true, 1f);
        canvasPuzzle.enabled = false;
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.invisiblePj(false);
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 5f, false, true);
        fades.botonInteraccion.enabled = true;
    }

    public void puzzleCompletado()
    {
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdPuzzle[0], temporalIdPuzzle[1], temporalIdPuzzle[2]] = 1;
        // Besides the puzzle's own id, entry [27,3,0] in datosMapas is also set to 1.
        ControlPersistencia.controlPersistencia.datosMapas[27, 3, 0] = 1;
        canvasPuzzle.enabled = false;

        audioS.PlayOneShot(audiosPuzzle[2]);

        StartCoroutine(yieldPuzzleCompletado());
    }

    private IEnumerator yieldPuzzleCompletado()
    {
        yield return new WaitForSeconds(2);
        // The trigger is lifted 100 units only after the two-second wait, although the canvas is
        // already hidden.
        colPuzzle.center = new Vector3(colPuzzle.center.x, colPuzzle.center.y+100, colPuzzle.center.z);
        PuzzleActivo = false;
        fades.resetActionObject();
        // This starts the gate cutscene, whose end in turn activates the relic cutscene.
        cinematicaReja.activarEvento();
    }
    public void playAudio(int index)
    {
        // Called by GirarFicha with index 1 at the start of every turn; index 0 is the opening
        // clip and index 2 the completion clip.
        audioS.PlayOneShot(audiosPuzzle[index]);
    }
}
