using UnityEngine;

/// <summary>
/// Rebuilds saved inventory slots at scene start from ids in ControlPersistencia.
/// </summary>
public class BaseDatosObjetos : MonoBehaviour
{
    public AccionesInventario[] objetos; //Matriz de referencias a todos los prefabs con el componente AccionesInventario
    public GestorSlots gestorSlotsInventario; //Referencia al GameObject de gestor de slots del inventario

    public ObjetoEsperado[] slotsInventario; //Matriz que guarda los componentes de los slots del inventario

    void Awake()
    {
        gestorSlotsInventario = FindObjectOfType<GestorSlots>();
        // Slot order follows hierarchy order, which must match the indexes of idInventario and
        // cantidadItemSlot.
        slotsInventario = gestorSlotsInventario.GetComponentsInChildren<ObjetoEsperado>();
    }

    // Start is called before the first frame update
    void Start()
    {
        cargarInventario();
    }

    public void cargarInventario()
    {
        //Este metodo realiza la carga de los objetos guardados en el ultimo guardado al iniciar la escena

        for (int i = 0; i < slotsInventario.Length; i++)
        {
            // Ids of 100 or more mark a slot with nothing to restore, so it stays empty.
            if(ControlPersistencia.controlPersistencia.idInventario[i] < 100) //El control guarda los items existentes en un array, con esta condicion se evita que los items obtenidos en misiones y con cantidad 0 se puedan guardar otra vez en el array de objetos a instanciar
            {
                // The saved id indexes objetos directly, so the array order must match the ids.
                AccionesInventario objetoTemporal = Instantiate(objetos[ControlPersistencia.controlPersistencia.idInventario[i]], new Vector3(0, 1000, 0), Quaternion.identity); //Se obtiene la referencia al ID guardado en PersistenciaControl para iniciar el componente y sus valores
                objetoTemporal.GetComponent<Collider>().enabled = false;
                objetoTemporal.gameObject.AddComponent<PersistirObjeto>();
                int cant = ControlPersistencia.controlPersistencia.cantidadItemSlot[i]; //Por medio de la cantidad de slots de referencia del inventario se obtienen las cantidades de los objetos guardados
                objetoTemporal.cantidad = cant;
                slotsInventario[i].ponerNuevoObjeto(objetoTemporal, cant); //El item temporal es introducido al slot en su posicion y con su respectivo numero guardado en PersistenciaControl, por medio de las variables de referencias creadas                    
                // The slot index is stored on the item after it is placed in that slot.
                objetoTemporal.posicionSlot = i;
            }
        }
    }
}
