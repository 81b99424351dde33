using UnityEngine;

public class GestorAmbientacionCam : MonoBehaviour
{
    private GestorEfectos[] ambientacionCamara;
    public int[] efectosActivos;

    void Start()
    {
        ambientacionCamara = FindObjectsOfType<GestorEfectos>();
        // Each GestorEfectos gets activeEffectIndex(j, true) for every entry j equal to 1 in
        // efectosActivos.
        for (int i = 0; i < ambientacionCamara.Length; i++)
        {
            for (int j = 0; j < efectosActivos.Length; j++)
            {
                if (efectosActivos[j] == 1)
                {
                    ambientacionCamara[i].activeEffectIndex(j, true);
                }
            }
        }
    }
}
