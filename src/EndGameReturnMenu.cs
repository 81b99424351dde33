/*
 * Returns to the menu by destroying the ControlPersistencia object and every object carrying
 * PersistirObjeto, then loading scene 0.
 */
using UnityEngine;

public class EndGameReturnMenu : MonoBehaviour
{
    [SerializeField] private GestorCargaEscenas gce;

    public void goToMenu()
    {
        PersistirObjeto[] destruirObjetosPersistentes = FindObjectsOfType<PersistirObjeto>();
        Destroy(ControlPersistencia.controlPersistencia.gameObject);
        for (int index = 0; index < destruirObjetosPersistentes.Length; index++)
        {
            Destroy(destruirObjetosPersistentes[index].gameObject);
        }
        gce.cargarNuevaEscena(0);
    }
}
