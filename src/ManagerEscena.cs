using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Records the active scene name for persistence when this object loads.
/// </summary>
public class ManagerEscena : MonoBehaviour
{
    public AccionesInventario[] objsInventarioEscena;

    void Awake()
    {
        ControlPersistencia.controlPersistencia.escenaActual = SceneManager.GetActiveScene().name; //Con este metodo se obtiene el nombre de la escena actual
        // Also finds items already carried over from earlier scenes, not just scene objects.
        objsInventarioEscena = FindObjectsOfType<AccionesInventario>(); //Aqui se busca todo el gameobject en escena y en inventario            
    }
}
