/*
 * Places an incoming inventory item into the child slots found at start and copies each change
 * into the persistent slot arrays. An item whose id matches a slot adds to that slot's count and
 * its own object is destroyed, so one object stands for the whole stack.
 */
using UnityEngine;

public class GestorSlots : MonoBehaviour
{
    public ObjetoEsperado[] slots;

    void Start()
    {
        // Slot order follows the child hierarchy, and that index is the posicionSlot stored on
        // items and used in the saved arrays.
        slots = GetComponentsInChildren<ObjetoEsperado>();
    }

    public void organizarNuevoObjeto(AccionesInventario objetoRecibido, int _cantidad)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Scan in order: an empty slot takes the item only when no slot holds a matching stack.
            // If every slot is full and none match, the item is not placed.
            if (slots[i].ocupado)
            {
                if (slots[i].objeto.idObjeto == objetoRecibido.idObjeto)
                {
                    // Stacking adds the incoming item's cantidad; for example, 2 held plus 3
                    // picked up shows 5.
                    slots[i].cantidad += objetoRecibido.cantidad;
                    slots[i].cantidadTxt.text = slots[i].cantidad.ToString();
                    objetoRecibido.posicionSlot = i;
                    ControlPersistencia.controlPersistencia.cantidadItemSlot[i] = slots[i].cantidad;
                    Destroy(objetoRecibido.gameObject);
                    break;
                }
            }
            else if (!System.Array.Exists(slots, s => s.ocupado && s.objeto.idObjeto == objetoRecibido.idObjeto))
            {
                // The received object itself becomes the slot's item, so here it is kept rather
                // than destroyed.
                slots[i].ponerNuevoObjeto(objetoRecibido, objetoRecibido.cantidad);
                objetoRecibido.posicionSlot = i;
                ControlPersistencia.controlPersistencia.gestionSlots[i] = objetoRecibido.nombreObjeto;
                ControlPersistencia.controlPersistencia.idInventario[i] = objetoRecibido.idObjeto;
                ControlPersistencia.controlPersistencia.cantidadItemSlot[i] = slots[i].cantidad;
                break;
            }
        }
    }
}
