using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loads by build index (ProjectSettings/EditorBuildSettings.asset). Maps load alone,
/// cinematics load on top of the current map and are closed by name. The loading screen is shown
/// by the callers (BtnInteraccionAcciones.fadeCArgarEscena) and hidden by the next map's
/// GestorEscena, so nothing is faded here.
/// </summary>
public class GestorCargaEscenas : MonoBehaviour
{
    public GestorEscena ge;

    void Awake()
    {
        // On a map it sits beside GestorEscena; on the title there is none and ge stays empty.
        if (ge == null)
        {
            ge = GetComponent<GestorEscena>();
        }
    }

    /// <summary>
    /// Loads that map alone: every scene loaded now is unloaded, only DontDestroyOnLoad objects
    /// stay.
    /// </summary>
    public void cargarNuevaEscena(int numEscena)
    {
        SceneManager.LoadSceneAsync(numEscena);
    }

    /// <summary>
    /// Adds the cinematic scene on top of the current map; cerrarEscena with its name removes it.
    /// </summary>
    public void cargarCinematica(int numEscena)
    {
        SceneManager.LoadSceneAsync(numEscena, LoadSceneMode.Additive);
    }

    public void cerrarEscena(string nombreEscena)
    {
        SceneManager.UnloadSceneAsync(nombreEscena);
    }

    /// <summary>
    /// Loads the saved map with the player at its start point instead of at a door.
    /// </summary>
    public void cargarEscenaInicial()
    {
        // GestorEscena.Start reads this flag to use posicionInicialPersonaje and then clears it.
        ControlPersistencia.controlPersistencia.iniciandoPartida = true;
        cargarNuevaEscena(ControlPersistencia.controlPersistencia.numEscenaGuardado);
    }
}
