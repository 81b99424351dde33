/*
 * Represents one inventory item, both as a pickup in the world and as the object behind a filled
 * slot. A slot's button calls seleccionar to store the item in the shared static seleccionado, and
 * the action buttons then call informacion or usar on it. usar does not change the count itself;
 * it acts on whatever botonSeleccionado.cantidad holds when called. If that count is zero or less,
 * usar clears the slot and its saved entries; otherwise it refreshes the shown count. idDrop ties
 * a pickup to one cell of the persistent map data, and itemRecogido clears that cell.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AccionesInventario : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances: the item most recently selected, read by informacion and the action
    /// buttons, and set back to null in usar when the stack runs out.
    /// </summary>
    public static AccionesInventario seleccionado;
    public Sprite iconoObjeto;
    public string nombreObjeto;
    public int idObjeto;
    public string descripcionObjeto;
    public bool itemConsumible;
    public int cantidad;
    public int posicionSlot;
    public ObjetoEsperado botonSeleccionado;

    private PanelInfo panelInfo;

    private Bocadillos textoItemUsado;
    [SerializeField]
    private AudioSource audioS;

    [HideInInspector]
    public int[] idDrop = new int[3];
    public int dropeado;
    public bool usarFueraDeInventario;
    public bool itemAccion;


    void Awake()
    {
        panelInfo = FindObjectOfType<PanelInfo>();
        textoItemUsado = FindObjectOfType<Bocadillos>();
        if (audioS == null)
        {
            audioS = GetComponent<AudioSource>();
        }

        itemAccion = false;
    }

    public void seleccionar()
    {
        seleccionado = this;
    }

    public void informacion()
    {
        panelInfo.mostrarInfoObjeto(seleccionado);
    }

    public virtual void usar()
    {
        textoItemUsado.escribirBocadillo("You have used <color=green> " + nombreObjeto + "</color>");
        audioS.Play();
        // Stack used up: make the icon transparent, unmark the slot and its buttons, and write
        // empty values into the saved slot arrays at posicionSlot.
        if (botonSeleccionado.cantidad <= 0)
        {
            botonSeleccionado.iconoBoton.sprite = null;
            botonSeleccionado.iconoBoton.color = new Color(botonSeleccionado.iconoBoton.color.r, botonSeleccionado.iconoBoton.color.g,
                botonSeleccionado.iconoBoton.color.b, 0);
            botonSeleccionado.ocupado = false;
            botonSeleccionado.btnSeleccionado = false;
            botonSeleccionado.objeto = null;
            botonSeleccionado.cantidad = 0;
            botonSeleccionado.cantidadTxt.text = string.Empty;
            botonSeleccionado.btnUsar.enabled = false;
            botonSeleccionado.btnInfo.enabled = false;
            botonSeleccionado.imgMarcoSelec.enabled = false;
            seleccionado = null;

            ControlPersistencia.controlPersistencia.gestionSlots[posicionSlot] = string.Empty;
            ControlPersistencia.controlPersistencia.idInventario[posicionSlot] = 100;
            ControlPersistencia.controlPersistencia.cantidadItemSlot[posicionSlot] = 0;
            // The object stays for two seconds before it is destroyed; when audioS was taken from
            // this object, the use sound would otherwise be cut off.
            Destroy(gameObject, 2);
        }
        else
        {
            botonSeleccionado.cantidadTxt.text = botonSeleccionado.cantidad.ToString();
            ControlPersistencia.controlPersistencia.cantidadItemSlot[posicionSlot] = botonSeleccionado.cantidad;
        }
    }

    public void itemRecogido()
    {
        // Writes 0 to the pickup's map cell in the saved data, then hides the pickup.
        ControlPersistencia.controlPersistencia.datosMapas[idDrop[0], idDrop[1], idDrop[2]] = 0;
        gameObject.SetActive(false);
    }

    public void accionItem(int accion)
    {
        // Any value other than 1 hides the object.
        if(accion == 1)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void bossDrop()
    {
        StartCoroutine(yieldBossDrop());
    }

    /// <summary>
    /// Lets the dropped item fall as a solid physics body for two seconds, then turns it back into
    /// a static trigger where it landed.
    /// </summary>
    IEnumerator yieldBossDrop()
    {
        var rbody = GetComponent<Rigidbody>();
        var colItem = GetComponent<BoxCollider>();
        colItem.isTrigger = false;
        rbody.isKinematic = false;
        rbody.useGravity = true;
        yield return new WaitForSeconds(2);
        colItem.isTrigger = true;
        rbody.isKinematic = true;
        rbody.useGravity = false;
    }
}
