/*
 * Picks up a world item. Instantiate copies its inventory component to a spot far above the scene,
 * the copy goes into the GestorSlots slots, and the original is marked as collected. Ids 13 and 18
 * in scene 29 only remove the emblem from their slot. Every other pickup adds PersistirObjeto and
 * opens the info panel.
 */
using UnityEngine;

public class Inventario : MonoBehaviour
{
    private movAnimRbdy movimientos;    
    private sonidos soundsComponent;
    private BtnInteraccionAcciones accionesBoton;
    public Transform objetoActual;
    private GestorSlots inventario;
    private PanelInfo panelInfo;
    private GestorPuzzleRejas gestorPuzzleRejas;

    void Awake()
    {
        movimientos = GetComponent<movAnimRbdy>();
        soundsComponent = GetComponent<sonidos>();
        accionesBoton = GetComponent<BtnInteraccionAcciones>();
        inventario = FindObjectOfType<GestorSlots>();
        panelInfo = FindObjectOfType<PanelInfo>();
    }

    public void tomarItem(Transform item)
    {
        //Objeto instanciado para trasladar sus cualidades a la info que mostrara la interfaz      
        AccionesInventario itemTemporal = Instantiate(item.GetComponent<AccionesInventario>(), new Vector3(0, 1000, 0), Quaternion.identity);
        // With its collider off, the parked copy cannot collide or raise triggers.
        itemTemporal.GetComponent<Collider>().enabled = false;

        if(ControlPersistencia.controlPersistencia.numEscenaGuardado == 29)
        {
            if(itemTemporal.idObjeto == 13 || itemTemporal.idObjeto == 18) //Si el objeto recogido es la insignia o la diadema de leon se evita la instanciacion del componente de persistencia de objetos
            {
                // Items with id 13 or 18 must carry InsigniaLeon with mecanismoRanura assigned, or
                // this line throws.
                itemTemporal.GetComponent<InsigniaLeon>().mecanismoRanura.retirarEmblema();
            }
            else
            {
                itemTemporal.gameObject.AddComponent<PersistirObjeto>();
                panelInfo.mostrarInfoObjeto(itemTemporal);
            }
        }
        else
        {
            itemTemporal.gameObject.AddComponent<PersistirObjeto>();
            panelInfo.mostrarInfoObjeto(itemTemporal);
        }

        // The slots receive the copy, whose cantidad Instantiate took from the original.
        inventario.organizarNuevoObjeto(itemTemporal, itemTemporal.cantidad);
        item.GetComponent<AccionesInventario>().itemRecogido();
        objetoActual = null;
        soundsComponent.reproducirSonido("AdquirirObjeto");
    }
}
