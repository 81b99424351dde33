/*
 * Shows a card for a found item. mostrarInfoObjeto fills in the name, description and icon, shows
 * the canvas and the blur image, disables the character interface and calls pauseGamePlay.
 * limpiarPanel hides the card, re-enables the interface and calls pauseGamePlay again. The item is
 * kept between the two calls so closing the card can start the puzzle for item 13.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInfo : MonoBehaviour
{
    private Canvas canvasInfo;

    private Image IconoObjeto; 
    private Image panelDesenfoque;   

    private Text textoNombre;
    private Text textoDescripcion;

    private EventosMapa eventosMapa;

    //Variable para guardar el item encontrado al momento de triggerear EntradaPuzzle, cuando el usuario cierre el panel info, refiriendose al item 13 (Estatua cayada)
    private AccionesInventario itemTemporal;

    private void Awake()
    {
        canvasInfo = GetComponent<Canvas>();
        // The panel depends on a fixed child order: icon, name and description are children 0, 1
        // and 2 of the first child, and the blur image is the parent's first child.
        IconoObjeto = transform.GetChild(0).GetChild(0).GetComponent<Image>();
        textoNombre = transform.GetChild(0).GetChild(1).GetComponent<Text>();
        textoDescripcion = transform.GetChild(0).GetChild(2).GetComponent<Text>();

        panelDesenfoque = transform.parent.GetChild(0).GetComponent<Image>();

        eventosMapa = FindObjectOfType<EventosMapa>();
    }

    public void mostrarInfoObjeto(AccionesInventario nuevoObjeto)
    {
        itemTemporal = nuevoObjeto;
        canvasInfo.enabled = true;

        textoNombre.text = "You have found " + nuevoObjeto.nombreObjeto;
        textoDescripcion.text = nuevoObjeto.descripcionObjeto;
        IconoObjeto.sprite = nuevoObjeto.iconoObjeto;
        panelDesenfoque.enabled = true;

        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.pauseGamePlay();
    }

    public void limpiarPanel()
    {
        canvasInfo.enabled = false;
        panelDesenfoque.enabled = false;
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.pauseGamePlay();

        // The puzzle starts at most once: itemAccion is set right after, and datosMapas[11,2,0]
        // must still be 0.
        if(itemTemporal != null && itemTemporal.idObjeto == 13 && ControlPersistencia.controlPersistencia.datosMapas[11,2,0] == 0 && !itemTemporal.itemAccion)
        {
            FindObjectOfType<GestorPuzzles>().entrarPuzzle();
            itemTemporal.itemAccion = true;
        }

        // Clearing the item means a later close without a new item skips the puzzle check.
        itemTemporal = null;
    }
}
