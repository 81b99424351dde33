/*
 * Handles picking up a document in the scene: it hides the object, writes 1 to estadoLibros[id] so
 * GestorEscena will not reactivate it on later loads, and sets estado.
 */
using UnityEngine;


public class ItemDocumento : MonoBehaviour
{
    public string nombre;
    [TextArea]
    public string texto;
    public int id;
    public bool estado;
    public GestorEscena gs;
    public string textoExpresion;
    public AudioClip expresion;

    public void itemDocRecojido()
    {        
        this.gameObject.SetActive(false);
        ControlPersistencia.controlPersistencia.estadoLibros[id] = 1;
        estado = true;

    }
}
