using UnityEngine;
using UnityEngine.SceneManagement;

public class DesactivarEscena : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Unloads by build index without waiting on the returned operation, so the scene goes away
    /// over the following frames.
    /// </summary>
    public void cerrarEscena(int numEscena)
    {
        SceneManager.UnloadSceneAsync(numEscena);
    }
}
