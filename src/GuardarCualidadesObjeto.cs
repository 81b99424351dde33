/*
 * Holds a string identifier for an object; its Awake is empty.
 */
using UnityEngine;

public class GuardarCualidadesObjeto : MonoBehaviour
{
    public string idNombreObjeto;
    void Awake()
    {
    }
}
