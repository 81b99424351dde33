/*
 * Makes one relic tile rotate in 60-degree steps when it is dragged vertically, and reports
 * whether it sits in its correct pose to the parent PuzzleReliquias. The drag handlers only choose
 * a direction and start yieldPressPosition. That coroutine turns the tile at 50 degrees per second
 * until it has moved 60 degrees, then snaps it and updates a step counter. The manager's
 * moviendoFicha flag is shared by all tiles, so only one tile turns at a time. The manager's
 * fichasCorrectas count reaching six completes the puzzle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class GirarFicha : MonoBehaviour
{
    private PuzzleReliquias managerPuzzle;
    private Transform tr;
    private bool fichaSeleccionada;
    private float startPressPositionY, actualPressPostionY;
    public bool posicionCorrecta, puedeMover;
    public int[] indexPosicionCorrecta;
    /// <summary>
    /// Net step count, kept in −5..5. A value k and k−6 mark the same angle (for example 2 and −4),
    /// which is why indexPosicionCorrecta is compared at two entries.
    /// </summary>
    public int contadorPosicionCorrecta;
    public float anguloCorrectoFinal;
    /// <summary>
    /// 0 means no turn has been chosen; 1 and −1 are set by a drag and cleared when the turn ends.
    /// </summary>
    private int direccion;

    private void Awake()
    {
        managerPuzzle = GetComponentInParent<PuzzleReliquias>();
        tr = GetComponent<Transform>();
    }

    private void Start()
    {
        EventTrigger eventTrigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry_pointerDown = new EventTrigger.Entry();
        entry_pointerDown.eventID = EventTriggerType.BeginDrag;
        entry_pointerDown.callback.AddListener((data) => { OnBeginDragDelegate((PointerEventData)data); });
        eventTrigger.triggers.Add(entry_pointerDown);

        EventTrigger.Entry entry_drag = new EventTrigger.Entry();
        entry_drag.eventID = EventTriggerType.Drag;
        entry_drag.callback.AddListener((data) => { OnDragDelegate((PointerEventData)data); });
        eventTrigger.triggers.Add(entry_drag);

        EventTrigger.Entry entry_pointerUp = new EventTrigger.Entry();
        entry_pointerUp.eventID = EventTriggerType.EndDrag;
        entry_pointerUp.callback.AddListener((data) => { OnEndDragDelegate((PointerEventData)data); });
        eventTrigger.triggers.Add(entry_pointerUp);
    }

    public void OnBeginDragDelegate(PointerEventData data)
    {
        // A drag is refused while the puzzle is inactive, already has six correct tiles, this tile
        // is turning, or any other tile is turning.
        if (!managerPuzzle.PuzzleActivo || managerPuzzle.fichasCorrectas == 6 || fichaSeleccionada || managerPuzzle.moviendoFicha) return;
        puedeMover = true;
        startPressPositionY = data.position.y;

    }

    public void OnDragDelegate(PointerEventData data)
    {
        if (!managerPuzzle.PuzzleActivo || managerPuzzle.fichasCorrectas == 6 || fichaSeleccionada || managerPuzzle.moviendoFicha)  return;

        if (!fichaSeleccionada && puedeMover)
        {
            actualPressPostionY = data.position.y;

            // Dragging up gives 1 and dragging down gives −1. An unchanged y leaves direccion at
            // 0, so no turn starts until a later drag event moves.
            if (actualPressPostionY > startPressPositionY)
            {
                direccion = 1;
            }
            else if (actualPressPostionY < startPressPositionY)
            {
                direccion = -1;
            }

            if (direccion != 0)
            {
                StartCoroutine(yieldPressPosition());
                // Set at once so that every other tile's drag handlers return early until this
                // turn ends.
                managerPuzzle.moviendoFicha = true;
                fichaSeleccionada = true;
                puedeMover = false;
            }
        }
    }

    public void OnEndDragDelegate(PointerEventData data)
    {
        // Releasing the drag without vertical movement clears puedeMover, so a stray Drag event
        // without a new BeginDrag does nothing.
        if (puedeMover) puedeMover = false;
    }

    private IEnumerator yieldPressPosition()
    {
        managerPuzzle.playAudio(1);
        float startRotation = tr.eulerAngles.z;

        // The read angle is snapped to its 60-degree step when it is within 0.5 degrees of one. A
        // reading near 0 becomes 360 so that a direccion 1 turn, which lowers z, ends at 360 − 60
        // = 300.
        if (startRotation >= -0.5f && startRotation <= 0.5f || startRotation >= 359.5f && startRotation <= 360.5f)
        {
            startRotation = 360;
        }
        if(startRotation >= 299.5f && startRotation <= 300.5f)
        {
            startRotation = 300;
        }
        if (startRotation >= 239.5f && startRotation <= 240.5f)
        {
            startRotation = 240;
        }
        if (startRotation >= 179.5f && startRotation <= 180.5f)
        {
            startRotation = 180;
        }
        if (startRotation >= 119.5f && startRotation <= 120.5f)
        {
            startRotation = 120;
        }
        if(startRotation >= 59.5f && startRotation <= 60.5f)
        {
            startRotation = 60;
        }
        bool sesentaGrados = false;

        while (true)
        {
            tr.Rotate(tr.forward, direccion * 50 * Time.deltaTime);
            if (direccion == 1)
            {
                sesentaGrados = startRotation - tr.eulerAngles.z >= 58f && startRotation - tr.eulerAngles.z <= 62f;
            }
            else
            {
                // Turning the other way raises z, so a start of 360 is changed to 0. The snap
                // below then gives 0 + 60 = 60.
                if(startRotation == 360)
                {
                    startRotation = 0;
                }
                sesentaGrados = tr.eulerAngles.z - startRotation >= 58f && tr.eulerAngles.z - startRotation <= 62f;
            }

            if (sesentaGrados)
            {
                // The tile is snapped exactly to startRotation − 60·direccion, which stops small
                // per-frame overshoot from piling up over many turns.
                tr.eulerAngles = new Vector3(tr.eulerAngles.x, tr.eulerAngles.y, startRotation - 60 * direccion);

                if(direccion == 1)
                {
                    // The counter wraps, with 5 + 1 becoming 0 and −5 − 1 becoming 0, so six steps
                    // in one direction return it to 0.
                    contadorPosicionCorrecta++;
                    if (contadorPosicionCorrecta > 5) contadorPosicionCorrecta = 0; 
                }
                else
                {
                    contadorPosicionCorrecta--;
                    if (contadorPosicionCorrecta < -5) contadorPosicionCorrecta = 0;
                }
                // Landing on a correct step counts this tile in fichasCorrectas, and the sixth
                // correct tile calls puzzleCompletado. Leaving a correct step in the next block
                // takes the tile back out of the count.
                if (contadorPosicionCorrecta == indexPosicionCorrecta[0] || contadorPosicionCorrecta == indexPosicionCorrecta[1])
                {
                    posicionCorrecta = true;
                    managerPuzzle.fichasCorrectas++;
                    if (managerPuzzle.fichasCorrectas == 6)
                    {
                        managerPuzzle.puzzleCompletado();
                    }
                }
                if (contadorPosicionCorrecta != indexPosicionCorrecta[0] &&
                    contadorPosicionCorrecta != indexPosicionCorrecta[1] && posicionCorrecta)
                {
                    managerPuzzle.fichasCorrectas--;
                    posicionCorrecta = false;
                }
                break;
            }
            yield return null;
        }
        // These are cleared only after the loop, so all tiles stay locked for the whole turn.
        direccion = 0;
        fichaSeleccionada = false;
        managerPuzzle.moviendoFicha = false;
    }

    public void verificarPuzzleCompletado()
    {
        // Called by PuzzleReliquias.comprobarPuzzle when the puzzle is already solved. It turns
        // the tile by anguloCorrectoFinal degrees from its current angle.
        tr.Rotate(tr.forward, anguloCorrectoFinal);
    }
}
