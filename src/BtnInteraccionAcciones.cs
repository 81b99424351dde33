/*
 * Runs the player's single interaction button: trigger volumes with one of nine tags are queued in
 * actionObjects, and each frame Update hands the head of the queue to handle, which sets
 * AuxiliarBoton, shows the button and stores the target (door, puzzle, document and so on). When
 * the "Interaccion" button is pressed and actions are not restricted, Update dispatches on
 * AuxiliarBoton to the matching action, and most actions then call resetActionObject to drop the
 * served collider. OnTriggerExit removes colliders and clears the per-tag state. Pushing is shared
 * with Empujar through its flags and contadorCols, and Empujar calls resetActionObject when a push
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class BtnInteraccionAcciones : MonoBehaviour
{
    /// <summary>
    /// Queue of in-range colliders with an action tag, in entry order and without duplicates; only
    /// index 0 is ever served.
    /// </summary>
    List<Collider> actionObjects = new List<Collider>();

    private Collider actualActionObject;//este se utiliza para resetear la accion una ves se reqalize no para validar el evento como los otros scripts

    public Image botonInteraccion;
    private Empujar empujarAcciones;
    private Inventario inventarioAcciones;

    /// <summary>
    /// Action code for the button: 0 to 8 follow the tag order in OnTriggerEnter, and 100 means
    /// nothing to do, which falls to the default case in Update.
    /// </summary>
    private int AuxiliarBoton;
    
    private EventosMapa emPersonaje;//esta variable la usa el script de eventos para hacer uso de la interfaz.
    private AudioSource audioSource;
    public int opcionBotonAccion;

    public InterfazDocumentos interfazDocs;//ESTE PANEL CONTIENE LOS DOCUMENTOS QUE VAS RECOGIENDO AL AVANZAR EN EL MAPA
    
    public Bocadillos interfazTexto;
    public Canvas canvasFades;

    public Puertas puertaActual;
    public GestorPuzzles puzzleActual;
    public ItemDocumento itemDoc;

    public GestorSlots gestorSlots;
    public ObjetosExtra objExtra;
    public Mecanismo mecanismo;
    EscalerasCambioNivel escalerasNivel;

    public FadeInterFaz ImagFadePrincipal;
    public Canvas allCanvas;
    public Camera camaraPrincipal;

    void Awake()
    {
        empujarAcciones = GetComponent<Empujar>();
        inventarioAcciones = GetComponent<Inventario>();
        emPersonaje = GetComponent<EventosMapa>();
        audioSource = GetComponent<AudioSource>();

        // EventosMapa.Awake reads allCanvas from this component, so it relies on the field being
        // set in the inspector or on this Awake running first.
        if (allCanvas == null)
        {
            allCanvas = GameObject.Find("Interfaz").GetComponent<Canvas>();
        }

        if (interfazTexto == null)
        {
            interfazTexto = allCanvas.transform.Find("CanvasBocadillos").GetComponent<Bocadillos>();
        }

        // Looked up by path on every Awake, so any inspector value for botonInteraccion is
        // replaced.
        botonInteraccion = allCanvas.transform.Find("CanvasAccionesPj").GetChild(0).Find("Interaccion").GetComponent<Image>();

        gestorSlots = allCanvas.GetComponentInChildren<GestorSlots>();

        // The button starts hidden and code 100 until a queued collider is handled.
        botonInteraccion.enabled = false;

        AuxiliarBoton = 100;
    }

    /// <summary>
    /// These two canvases are found in Start rather than Awake and are only needed later, for
    /// documents and scene fades.
    /// </summary>
    void Start()
    {
        if (interfazDocs == null)
        {
            interfazDocs = GameObject.Find("Interfaz/CanvasHistoria").GetComponent<InterfazDocumentos>();
        }

        if (canvasFades == null)
        {
            canvasFades = GameObject.Find("Interfaz/CanvasCargandoSiguienteEscena").GetComponent<Canvas>();
        }
    }

    /// <summary>
    /// Ends the current interaction: drops the head collider, clears actualActionObject so Update
    /// serves the next head on the following frame, and only hides the button when the queue is
    /// left empty.
    /// </summary>
    public void resetActionObject()
    {
        if (actionObjects[0] != null)
        {
            actionObjects.Remove(actionObjects[0]);
        }

        actualActionObject = null;

        if (actionObjects.Count == 0)
        {
            botonInteraccion.enabled = false;
            AuxiliarBoton = 100;
        }

    }

    private void Update()
    {
        // A new head is handled only while nothing is current, so handle runs once per served
        // collider, not every frame.
        if (actualActionObject == null)
        {
            if (actionObjects.Count > 0)
            {
                try
                {
                    handle(actionObjects[0]);
                }
                catch
                {
                    // If handling throws, for example when the tagged object lacks the expected
                    // component, the head is dropped so the queue cannot stall on it.
                    actionObjects.Remove(actionObjects[0]);
                    actualActionObject = null;
                }
            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Interaccion"))
        {
            // While Empujar's movement script restricts actions, presses are ignored entirely.
            if (!empujarAcciones.movimientos.restringirAcciones)
            {
                switch (AuxiliarBoton)
                {
                    case 0://recoger objeto inventario
                        if (inventarioAcciones.objetoActual)
                        {
                            inventarioAcciones.tomarItem(inventarioAcciones.objetoActual);
                            resetActionObject();
                        }
                        break;

                    // No resetActionObject here: Empujar.push toggles the push and calls
                    // resetActionObject itself when the push ends.
                    case 1://empujar
                        empujarAcciones.push();
                        break;

                    case 2://guardar
                        accionGuardar();
                        emPersonaje.deshabilitarInterfazPj(true);
                        emPersonaje.restringirMovimiento(true);
                        resetActionObject();
                        break;

                    case 3://coleccionable
                        if (itemDoc != null)
                        {
                            recogerDocumento();
                            resetActionObject();
                        }
                        break;

                    case 4://puertas
                        if (puertaActual != null)
                        {
                            abrirPuerta();
                            resetActionObject();
                        }
                        break;

                    // The puzzle collider is not reset after entering, so it stays current until
                    // the player leaves its trigger.
                    case 5://inicia puzzle

                        if (puzzleActual != null)
                        {
                            accederPuzzle();// ACCEDER A LA INTERFAZ DEL OBJETO
                        }
                        break;

                    case 6://cuando recojes un objeto extra como la tarjeta
                        if (objExtra != null)
                        {
                            accionObjetoExtra();
                            resetActionObject();
                        }
                        break;

                    case 7:
                        if (mecanismo != null)
                        {
                            accionMecanismo();
                            resetActionObject();
                        }
                        break;
                    case 8:
                        if (escalerasNivel != null)
                        {
                            // The stair coroutine gets this component and EventosMapa so it can
                            // drive the interface and movement during the level change.
                            StartCoroutine(escalerasNivel.yieldAccionEscalera(transform, this, emPersonaje));
                            resetActionObject();
                        }
                        break;
                    // Reached with code 100, meaning no handled object is in range.
                    default:
                        print("el boton no tienen ningun objeto cerca que interactue con el");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Records col as the current object, then by tag stores its component, shows the button and
    /// sets AuxiliarBoton; tags outside the nine listed change nothing but still become current.
    /// </summary>
    private void handle(Collider col)//aqui contiene los accesos mas directos de la interaccion para cada objeto que aparezca en pantalla.
    {
        actualActionObject = col;

        switch (col.tag)
        {
            case "ObjetoInventario": //0
                botonInteraccion.enabled = true;
                inventarioAcciones.objetoActual = col.transform;
                AuxiliarBoton = 0;
                break;

            case "Empujable":
                if (!empujarAcciones.empujando)
                {
                    // contadorCols is 4 while no push side is armed (set by Empujar.Start and on
                    // exit); the first side handled goes 4 to 0, then the increment below makes it
                    // 1, so a second side handled before leaving skips this setup but still sets
                    // code 1.
                    if (empujarAcciones.contadorCols == 4) //***
                    {
                        empujarAcciones.puedeEmpujar = true;
                        botonInteraccion.enabled = true;
                        // The side collider is a child of the pushable object, so the parent is
                        // what gets moved.
                        empujarAcciones.targetEmpujar = col.transform.parent;
                        empujarAcciones.targetLado = col.transform;
                        empujarAcciones.contadorCols = 0;//***

                        //material
                        if (col.name == "EmpujarMadera")
                        {
                            empujarAcciones.material = 1;
                        }else if(col.name == "EmpujarCemento")
                        {
                            empujarAcciones.material = 2;
                        }
                    }
                }
                empujarAcciones.contadorCols++;//***
                AuxiliarBoton = 1;
                break;

            case "ObjetoGuardar":
                col.GetComponent<Animator>().SetBool("EstadoLibro", true);
                botonInteraccion.enabled = true;
                AuxiliarBoton = 2;
                break;

            case "ObjetoDocumento": //3
                itemDoc = col.GetComponent<ItemDocumento>();
                botonInteraccion.enabled = true;
                AuxiliarBoton = 3;
                break;

            case "Puerta": //4
                puertaActual = col.GetComponent<Puertas>();
                botonInteraccion.enabled = true;
                AuxiliarBoton = 4;
                break;

            case "Puzzle": //5
                puzzleActual = col.GetComponent<GestorPuzzles>();
                // The button appears only when puzzleActivado is 0, but code 5 is set regardless,
                // so a hidden button press still calls accederPuzzle.
                if (puzzleActual.puzzleActivado == 0)
                {
                    botonInteraccion.enabled = true;
                }
                AuxiliarBoton = 5;
                break;

            case "ObjetoExtra":
                objExtra = col.GetComponent<ObjetosExtra>();
                botonInteraccion.enabled = true;
                AuxiliarBoton = 6;
                break;

            case "Mecanismo":
                mecanismo = col.GetComponent<Mecanismo>();
                botonInteraccion.enabled = true;
                AuxiliarBoton = 7;
                break;

            case "EscaleraNivel":
                escalerasNivel = col.GetComponent<EscalerasCambioNivel>();
                botonInteraccion.enabled = true;
                AuxiliarBoton = 8;
                break;
        }
    }

    /// <summary>
    /// Only colliders whose tag is in this list are queued; Contains keeps a collider that
    /// re-enters from being queued twice.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        List<string> tagsWithActions = new List<string>();
        tagsWithActions.Add("ObjetoInventario");    //0
        tagsWithActions.Add("Empujable");           //1  
        tagsWithActions.Add("ObjetoGuardar");       //2
        tagsWithActions.Add("ObjetoDocumento");     //3
        tagsWithActions.Add("Puerta");              //4
        tagsWithActions.Add("Puzzle");              //5
        tagsWithActions.Add("ObjetoExtra");         //6
        tagsWithActions.Add("Mecanismo");           //7
        tagsWithActions.Add("EscaleraNivel");       //8

        if (tagsWithActions.Contains(col.tag))
        {
            if (!actionObjects.Contains(col))
            {
                actionObjects.Add(col);
            }
        }
    }

    /// <summary>
    /// When not pushing, clearing actualActionObject makes the next Update handle the new head,
    /// which re-enables the button the tag cases below may have hidden.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {

        // While pushing, the current collider stays queued and current, so leaving the side
        // trigger does not break the push.
        if (!empujarAcciones.empujando)
        {
            actionObjects.Remove(col);
            actualActionObject = null;
        }
        else if (col != actualActionObject)
        {
            actionObjects.Remove(col);
        }

        // Each case clears the button, code and stored component for the tag of the collider that
        // left, whether or not it was the current one.
        switch (col.tag)
        {
            case "ObjetoInventario":
                botonInteraccion.enabled = false;
                inventarioAcciones.objetoActual = null;
                AuxiliarBoton = 100;
                break;

            case "Empujable":
                // While pushing, leaving the pushable side keeps the push state and button, so the
                // push can continue.
                if (!empujarAcciones.empujando)
                {
                    empujarAcciones.contadorCols = 4; //***
                    botonInteraccion.enabled = false;
                    empujarAcciones.puedeEmpujar = false;
                    AuxiliarBoton = 100;
                }
                break;

            case "ObjetoGuardar":
                // The save object's animator flag set in handle is turned back off on leaving.
                col.GetComponent<Animator>().SetBool("EstadoLibro", false);
                botonInteraccion.enabled = false;
                AuxiliarBoton = 100;
                break;

            case "ObjetoDocumento":
                botonInteraccion.enabled = false;
                itemDoc = null;
                AuxiliarBoton = 100;
                break;

            case "Puerta":
                botonInteraccion.enabled = false;
                puertaActual = null;
                AuxiliarBoton = 100;
                break;

            case "Puzzle":
                botonInteraccion.enabled = false;
                puzzleActual = null;
                AuxiliarBoton = 100;
                break;

            case "ObjetoExtra":
                botonInteraccion.enabled = false;
                objExtra = null;
                AuxiliarBoton = 100;
                break;

            case "Mecanismo":
                botonInteraccion.enabled = false;
                mecanismo = null;
                AuxiliarBoton = 100;
                break;

            case "EscaleraNivel":
                botonInteraccion.enabled = false;
                escalerasNivel = null;
                AuxiliarBoton = 100;
                break;
        }
    }

    public void accionGuardar()
    {
        // Opens the save canvas; Update has already hidden the player interface and locked
        // movement, which habilitarHacion undoes.
        emPersonaje.interfazCanvasGuardado(true);
    }

    /// <summary>
    /// An open door (estadoPuerta 1) loads the next scene; otherwise the inventory slots are
    /// searched for an item whose idObjeto matches the door's key id.
    /// </summary>
    public void abrirPuerta()
    {
        bool retorno = false;

        if (puertaActual.estadoPuerta == 1)
        {
            puertaActual.cargarSieguienteEscena();
        }
        else
        {
            // The loop does not stop at a match, so every slot holding the key id is used and
            // unlocks the door.
            for (int i = 0; i < gestorSlots.slots.Length; i++)
            {
                if (gestorSlots.slots[i].objeto)
                {
                    if (gestorSlots.slots[i].objeto.idObjeto == puertaActual.llaveIdDesbloqueo)
                    {
                        // The item is told which slot it sits in before usar is called.
                        gestorSlots.slots[i].objeto.botonSeleccionado = gestorSlots.slots[i];
                        gestorSlots.slots[i].objeto.usar();
                        puertaActual.debloquearPuerta();
                        retorno = true;
                    }
                }
            }

            // No matching key: the door plays its locked response and its text is shown in the
            // speech bubble.
            if (!retorno)
            {
                puertaActual.puertaBloqueada();
                interfazTexto.escribirBocadillo(puertaActual.textoPuerta);
            }
        }
    }

    /// <summary>
    /// Marks the document as collected, unlocks and selects it in the documents panel, then starts
    /// the delayed expression.
    /// </summary>
    public void recogerDocumento()
    {
        itemDoc.itemDocRecojido();

        interfazDocs.activarDocumento(itemDoc.id);
        interfazDocs.seleccionDocumento(itemDoc.id);

        StartCoroutine(yieldExpresionRecogerDoc());
    }

    /// <summary>
    /// Waits 1.5 seconds after pickup before showing the text and playing the clip; the document is
    /// kept before the wait, as leaving the trigger clears itemDoc.
    /// </summary>
    IEnumerator yieldExpresionRecogerDoc()
    {
        ItemDocumento doc = itemDoc;
        yield return new WaitForSeconds(1.5f);

        if(doc.textoExpresion != string.Empty)
            interfazTexto.escribirBocadillo(doc.textoExpresion);

        if (doc.expresion)
            audioSource.PlayOneShot(doc.expresion);
    }

    /// <summary>
    /// Collects into a separate diary entry; unlike recogerDocumento it does not select the entry
    /// or play the delayed expression.
    /// </summary>
    public void recogerDiarioEdward()
    {
        itemDoc.itemDocRecojido();

        interfazDocs.activateEdwardsDiary(itemDoc.id);
    }

    public void accederPuzzle()
    {
        puzzleActual.entrarPuzzle();
    }

    public void iniciarDocumentos(int temIndice, string nameDoc, string descripcion)
    {
    }

    public void accionObjetoExtra()
    {
        interfazTexto.escribirBocadillo(objExtra.textoObjetoExtra);
    }

    /// <summary>
    /// Undoes the save lock from case 2 by showing the player interface and freeing movement.
    /// </summary>
    public void habilitarHacion()//habilita ai pj>>> se deshabilita cuando presionas el botoi aceptar.
    {
        emPersonaje.deshabilitarInterfazPj(false);
        emPersonaje.restringirMovimiento(false);
    }

    public void accionMecanismo()
    {
        // Ignored while the mechanism's cdAccion flag is set.
        if (!mecanismo.cdAccion)
        {
            mecanismo.accionMecanismo();
        }
    }

    public void subtitulos(string texto)
    {
        //recibe la accion de los subtitulos de los eventos animados
        interfazTexto.escribirBocadillo(texto);
    }

    /// <summary>
    /// Both the root interface canvas and the fade canvas are enabled so the fade shows even if the
    /// interface was hidden, for example by EventosMapa.offVisualComponentsCinematic.
    /// </summary>
    public void fadeCArgarEscena(bool accionFade, float duracion)
    {
        allCanvas.enabled = true;
        canvasFades.GetComponent<Canvas>().enabled = true;
        canvasFades.GetComponent<ControlFades>().fade(accionFade, duracion);
    }

    
    /// <summary>
    /// Same as fadeCArgarEscena but uses the second fade with a fixed 2.5 second duration.
    /// </summary>
    public void fadeEscenaInicioSinPresentacion(bool accion)
    {
        allCanvas.enabled = true;
        canvasFades.GetComponent<Canvas>().enabled = true;
        canvasFades.GetComponent<ControlFades>().segundoFade(accion, 2.5f);
    }

    public void habilitarInterfazJugador()
    {
        
    }

    public void fadeInicialActivar()
    {

      // Calls fade(false, 2) on the main fade image.
      ImagFadePrincipal.fade(false,2);

    }

    public void estadoCamaraPrincipal(bool estado)
    {
        // Turns the main camera on or off.
        camaraPrincipal.enabled = estado;
    }
}
