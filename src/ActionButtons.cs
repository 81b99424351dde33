/*
 * UI button handlers that pass info and use requests to the selected inventory item and do nothing
 * when no item is selected.
 */
using UnityEngine;

public class ActionButtons : MonoBehaviour
{
    public void bInformacion()
    {
        if (AccionesInventario.seleccionado)
        {
            AccionesInventario.seleccionado.informacion();
        }
    }

    public void bUsar()
    {
        if (AccionesInventario.seleccionado)
        {
            AccionesInventario.seleccionado.usar();
        }
    }
}
