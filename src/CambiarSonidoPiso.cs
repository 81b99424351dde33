/*
 * Sets the footstep surface index on a parent sonidos component when this trigger enters a
 * collider tagged TipoPiso, picking the index from that collider's name.
 */
using UnityEngine;

public class CambiarSonidoPiso : MonoBehaviour
{
    private sonidos sonidosScript;

    // Use this for initialization
    void Start()
    {
        // Looked up once, so a sonidos must exist on this object or a parent before any trigger
        // fires.
        sonidosScript = GetComponentInParent<sonidos>();
     
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("TipoPiso"))
        {
            // Names other than these five leave tipoSuelo unchanged; each number is the slot read
            // from sonidosPasos.
            switch (col.name)
            {
                case "PasosCemento":
                    sonidosScript.cambiarTipoSuelo(0);
                    break;
                case "PasosAlfombra":
                    sonidosScript.cambiarTipoSuelo(1);
                    break;
                case "PasosMadera":
                    sonidosScript.cambiarTipoSuelo(2);
                    break;
                case "PasosMetal":
                    sonidosScript.cambiarTipoSuelo(3);
                    break;
                case "PasosCesped":
                    sonidosScript.cambiarTipoSuelo(4);
                    break;

            }

        }
    }
}
