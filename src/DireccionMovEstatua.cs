/*
 * Trigger zone that arms the statue-turning puzzle while the player stands in it. On first entry
 * it copies the player's interaction button, Empujar, transform and EventosMapa into the shared
 * ManagerPuzzleEstatuas, whose botonInteraccion doubles as the has-been-set check; later entries
 * reuse them.
 */
using UnityEngine;

public class DireccionMovEstatua : MonoBehaviour
{
    public Transform targetPos;
    private ManagerPuntoEstatua managerPunto;
    public BoxCollider colPunto;

    void Awake()
    {
        // Searched among the parent's children, so this zone must share a parent with its
        // ManagerPuntoEstatua.
        managerPunto = transform.parent.GetComponentInChildren<ManagerPuntoEstatua>();
        colPunto = GetComponent<BoxCollider>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (!managerPunto.directorPuzzle.botonInteraccion)
            {
                managerPunto.directorPuzzle.botonInteraccion = col.GetComponent<BtnInteraccionAcciones>().botonInteraccion;
                managerPunto.directorPuzzle.instruccionEmpujar = col.GetComponent<Empujar>();
                managerPunto.directorPuzzle.personaje = col.transform;
                managerPunto.directorPuzzle.eventosMapa = col.GetComponent<EventosMapa>();
                managerPunto.directorPuzzle.instruccionEmpujar.material = 2;
            }
            // Arms only when no push is in progress and a statue sits on this point; targetPos is
            // handed over as the rotation target.
            if (!managerPunto.directorPuzzle.instruccionEmpujar.empujando && managerPunto.estatuaActualPunto)
            {
                managerPunto.directorPuzzle.botonInteraccion.enabled = true;
                managerPunto.directorPuzzle.estatuaSeleccionada = managerPunto.estatuaActualPunto;
                managerPunto.directorPuzzle.targetRotation = targetPos;
                managerPunto.directorPuzzle.checkReadyRotation();
                managerPunto.directorPuzzle.puzzleActivo = true;
            }
           
            
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // While a push or a rotation is in progress, leaving does not disarm the puzzle.
            if (!managerPunto.directorPuzzle.instruccionEmpujar.empujando && !managerPunto.directorPuzzle.rotando)
            {
                managerPunto.directorPuzzle.readyRotation = false;
                managerPunto.directorPuzzle.botonInteraccion.enabled = false;
                managerPunto.directorPuzzle.puzzleActivo = false;
            }

        }
    }
}
