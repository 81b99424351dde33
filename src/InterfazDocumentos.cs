/*
 * Runs the collected-documents screen. Each entry of listaDocumentos is a button whose index is a
 * document id in estadoLibros, and Start unlocks the entries marked 1. Opening and closing toggle
 * the canvas and lock or unlock movement and enemies. Selecting an entry stops the blink on the
 * other unlocked buttons, blinks the chosen one, and fades its title and text in through Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfazDocumentos : MonoBehaviour
{
    public Text CampoText;
    public Text titleText;
    public EventosMapa eventosMapa;
    /// <summary>
    /// Start indexes this list by every position of estadoLibros, so it needs at least that many
    /// entries.
    /// </summary>
    public AccionesBotonDocs[] listaDocumentos = new AccionesBotonDocs[14];
    [SerializeField]
    private ScrollRect contentScroll = null;
    private Vector2 scrollStart;

    private Canvas canvasHistoria;

    private sonidos sonidosInterfaz;

    private bool estaEnTransicion;
    private float transicion;
    private bool estaActivado;
    private float duracion;

    private void Awake()
    {
        canvasHistoria = GetComponent<Canvas>();
        sonidosInterfaz = GetComponentInParent<sonidos>();
        // Captured once; opening the screen and selecting an entry both scroll the content back to
        // this position.
        scrollStart = contentScroll.content.anchoredPosition;
    }

    void Start()
    {
        estaEnTransicion = false;
        duracion = 1.2f;

        for (int i= 0; i < ControlPersistencia.controlPersistencia.estadoLibros.Length; i++)
        {
            if (ControlPersistencia.controlPersistencia.estadoLibros[i] == 1)
            {
                this.listaDocumentos[i].botonDocumento.interactable = true;
                this.listaDocumentos[i].imagenDocumento.color = Color.white;
            }
        }
    }

    void Update()
    {
        if (!estaEnTransicion) return;
        // Progress rises at 1/1.2 per second and stops past 1.1, after about 1.32 s, then resets
        // to 0 for the next fade; Lerp clamps the colour at white.
        transicion += estaActivado ? Time.deltaTime * (1 / duracion) : -Time.deltaTime * (1 / duracion);
        CampoText.color = Color.Lerp(new Color(0, 0, 0, 0), Color.white, transicion);
        titleText.color = Color.Lerp(new Color(0, 0, 0, 0), Color.white, transicion);

        if (transicion > 1.1f)
        {
            estaEnTransicion = false;
            transicion = 0f;
        }
    }

    public void activarDocumento(int indiceDoc)
    {
        canvasHistoria.enabled = true;
        this.eventosMapa.restringirMovimiento(true);
        this.eventosMapa.deshabilitarEnemigos(true);
        this.sonidosInterfaz.reproducirSonido("SonidoIconoDocumentos");
        // Unlike inicializarDocumentos, this leaves the button image colour unchanged.
        this.listaDocumentos[indiceDoc].botonDocumento.interactable=true;
    }

    public void activateEdwardsDiary(int indiceDoc)
    {
        this.listaDocumentos[indiceDoc].botonDocumento.interactable = true;
    }

    public void inicializarDocumentos(int indiceDoc)
    {
        this.listaDocumentos[indiceDoc].botonDocumento.interactable = true;
        this.listaDocumentos[indiceDoc].imagenDocumento.color=Color.white;
    }

    public void abrirInterfazDocs()
    {
        this.canvasHistoria.enabled=true;
        this.sonidosInterfaz.reproducirSonido("SonidoIconoDocumentos");
        this.eventosMapa.restringirMovimiento(true);
        this.eventosMapa.deshabilitarEnemigos(true);
        contentScroll.content.anchoredPosition = scrollStart;       
    }

    public void salirDeInterfazDocs()
    {
        this.canvasHistoria.enabled=false;
        this.eventosMapa.restringirMovimiento(false);
        this.eventosMapa.deshabilitarEnemigos(false);
        // Every unlocked button is told to stop, so any running blink ends and restores full
        // alpha.
        for(int p = 0; p < listaDocumentos.Length; p++)
        {
            if (this.listaDocumentos[p].botonDocumento.IsInteractable())
            {
                this.listaDocumentos[p].stopCoroutines = true;
            }
        }
    }

    public void seleccionDocumento(int indiceDoc)
    {
        // Selections during a text fade are ignored, though the scroll reset below still runs.
        if (!estaEnTransicion)
        {
            this.CampoText.text = string.Empty;
            for (int i = 0; i < listaDocumentos.Length; i++)
            {
                if (this.listaDocumentos[i].botonDocumento.IsInteractable())
                {
                    // White also resets alpha to 1. The selected button is flagged here too, and
                    // its flag is cleared again below, either directly or by the new coroutine.
                    this.listaDocumentos[i].imagenDocumento.color = Color.white;
                    this.listaDocumentos[i].stopCoroutines = true;
                }
            }
            // onEffect keeps a second blink coroutine from starting on the same button; a running
            // one is kept going.
            if (!this.listaDocumentos[indiceDoc].onEffect)
            {
                this.listaDocumentos[indiceDoc].startSelectEffect();
            }
            else
            {
                this.listaDocumentos[indiceDoc].stopCoroutines = false;
            }
            efectoTexto(this.listaDocumentos[indiceDoc].textoDocumento, this.listaDocumentos[indiceDoc].tituloDocumento);            
        }
        contentScroll.content.anchoredPosition = scrollStart;
    }

    public void efectoTexto(string texDoc, string nameDoc)
    {
        // Both texts start transparent; the fade starts from transicion 0, where Update left it.
        CampoText.color = new Color(0, 0, 0, 0);
        titleText.color = new Color(0, 0, 0, 0);
        CampoText.text = texDoc;
        titleText.text= nameDoc;
        estaActivado = true;
        estaEnTransicion = true;
    }   
}
