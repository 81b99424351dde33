using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One inventory slot: holds the item, its count and the shared selection frame that blinks over
/// the selected slot.
/// </summary>
public class ObjetoEsperado : MonoBehaviour
{
    public AccionesInventario objeto;

    public Image iconoBoton; //Imagen del slot del inventario
    public Text cantidadTxt; //Cantidad de objetos guardados en el slot

    public Image btnUsar; //Imagen del boton usar objeto en pantalla tactil
    public Image btnInfo; //Imagen del boton info de ojetos en pantalla tactil

    public int cantidad;

    public Image imgMarcoSelec; //Imagen del componente marco que indica el que objeto esta seleccionado en el inventario
    public bool btnSeleccionado; //Inidica si el boton del slot esta seleccionado
    public bool ocupado; //Indicador para consultar si un slot de inventario esta ya ocupado
  
    public RectTransform marcoSeleccion; //Transformada del gameObject "MarcoSeleccionado" que indica el slot seleccionado  
    private RectTransform posicionSeleccion; //Transformada del gameObject Raiz del slot seleccionado

    [SerializeField]
    private AudioSource audioSource;
    private bool maximoAlfa;

    void Awake()
    {
        iconoBoton = GetComponent<Image>(); //Se obtiene la imagen del componente de la raiz del gameObject, que corresponde a la imagen de fondo del slot
        // Relies on the hierarchy: the count Text is the first Text found under this object's
        // parent.
        cantidadTxt = gameObject.transform.parent.GetComponentInChildren<Text>(); //Se obtiene el componente Text situado en el gameObject padre del componente raiz, es decir, Cantidad

        btnUsar = GameObject.FindGameObjectWithTag("btnUsar").GetComponent<Image>();
        btnInfo = GameObject.FindGameObjectWithTag("btnInfo").GetComponent<Image>();       

        // The selection frame is looked up two levels up, so all slots under that root share one
        // frame.
        marcoSeleccion = transform.parent.parent.Find("MarcoSeleccionado").GetComponent<RectTransform>();
        imgMarcoSelec = marcoSeleccion.GetComponent<Image>();
        posicionSeleccion = GetComponent<RectTransform>();

        if (audioSource == null)
        {
            audioSource = GetComponentInParent<AudioSource>();
        }
    }

    /// <summary>
    /// Does nothing on an empty slot, so clicking an empty slot leaves the previous selection in
    /// place.
    /// </summary>
    public void seleccionarObjeto() //Metodo que gestiona los objetos seleccionados en el inventario
    {
        if (objeto)
        {
            //El objeto del slot pasa a estar seleccionado, esto ayuda a saber que objeto se usara
            objeto.seleccionar();
            btnSeleccionado = true;

            //El indicador del objeto seleccionado se mueve a la posicion que ocupa el boton seleccionado
            marcoSeleccion.position = posicionSeleccion.position;

            //Para evitar realizar mas corrutinas innecesarias, solo se inicia una cuando el marco de seleccion no esta visible
            if (!imgMarcoSelec.enabled)
            {
                //El componente indicador de objeto seleccionado pasa a estado de visible
                imgMarcoSelec.enabled = true;
                StartCoroutine(animacionMarcoSelec());
            }

            //Este componente pasa a ser el slot que guarda el ultimo boton seleccionado
            AccionesInventario.seleccionado.botonSeleccionado = this;

            // Items flagged usarFueraDeInventario hide the use button, since they are not used
            // from the inventory.
            if (!objeto.usarFueraDeInventario)
            {
                btnUsar.enabled = true;
            }
            else if(btnUsar.enabled)
            {
                btnUsar.enabled = false;
            }

            btnInfo.enabled = true;

            audioSource.Play();
        }        
    }

    public void ponerNuevoObjeto(AccionesInventario recibirObjeto, int _cantidad) //Metodo que actualiza el slot con el nuevo objeto adquirido
    {
        objeto = recibirObjeto; //El componente de Acciones del objeto se pasa al componente objeto de este slot
        iconoBoton.sprite = objeto.iconoObjeto; //El sprite del icono del objeto se introduce al sprite del boton

        // Forces full opacity so the icon shows even if the empty slot image was transparent.
        iconoBoton.color = new Color(iconoBoton.color.r, iconoBoton.color.g, iconoBoton.color.b, 1f);
        ocupado = true; //El boton cambia a estado ocupado

        cantidad = _cantidad;

        // Non-consumables never update the count text, so whatever text was there before stays
        // unchanged.
        if(recibirObjeto.itemConsumible) //Si el objeto que se ha recogido es consumible, es decir, posee cantidad, se actualiza el componente texto de este gameObject
        {
            cantidadTxt.text = _cantidad.ToString();
        }       
    }

    /// <summary>
    /// Pulses frame alpha between about 0.5 and 1 in steps of 0.15 every 0.1 s, e.g. 1.0, 0.85,
    /// 0.70, 0.55, 0.40, then back up; it stops once the frame image is disabled.
    /// </summary>
    private IEnumerator animacionMarcoSelec()
    {
        while(true)
        {
            if (!imgMarcoSelec.enabled) //Solo permite la navegacion de color al ser visible la imagen
            {
                break;
            }

            //Controla que alfa maximo o minimo se alcanza y cambia la direccion del cambio de opacidad
            if (imgMarcoSelec.color.a >= 1f)
            {
                maximoAlfa = true;
            }
            else if (imgMarcoSelec.color.a <= 0.5f)
            {
                maximoAlfa = false;
            }


            // maximoAlfa keeps its value between the limits, so alpha keeps moving in one
            // direction until it passes a bound.
            if (maximoAlfa)
            {
                imgMarcoSelec.color = new Color(imgMarcoSelec.color.r, imgMarcoSelec.color.g, imgMarcoSelec.color.b, imgMarcoSelec.color.a - 0.15f);
            }
            else
            {
                imgMarcoSelec.color = new Color(imgMarcoSelec.color.r, imgMarcoSelec.color.g, imgMarcoSelec.color.b, imgMarcoSelec.color.a + 0.15f);
            }         

            yield return new WaitForSeconds(0.1f);
        }
    }
}
