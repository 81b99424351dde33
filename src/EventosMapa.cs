/*
 * Offers the player, interface, camera and enemy controls that events and interaction code call,
 * mostly by setting flags on movAnimRbdy or enabling canvases and cameras. All interface
 * references are found in Awake under the canvas that BtnInteraccionAcciones exposes as allCanvas,
 * so that field must already be set. Cameras are switched through OrdenCamaras, and post effects
 * are driven on the main camera and an event camera drawn above it.
 */
using UnityEngine;
using System.Collections;

public class EventosMapa : MonoBehaviour
{
    private movAnimRbdy movimientos;
    private Canvas allCanvas;
    private Transform referenciaCanvas;
    private Canvas canvasAccPj;
    private Canvas canvasAccInventario;
    private Canvas canvasGuardar;
    public OrdenCamaras actionCameras;
    private GestorEfectos mainCamEffects;
    private GestorEfectos eventsCamEffects;

    public int idPuertaAnterior;

    public bool pausado;

    void Awake()
    {
        movimientos = GetComponent<movAnimRbdy>();

        referenciaCanvas = GetComponent<BtnInteraccionAcciones>().allCanvas.transform;

        // Found by child name under the interface canvas; renaming these children breaks the
        // lookups.
        canvasAccPj = referenciaCanvas.Find("CanvasAccionesPj").GetComponent<Canvas>();
        canvasAccInventario = referenciaCanvas.Find("CanvasAccionesInventario").GetComponent<Canvas>();

        actionCameras = referenciaCanvas.GetComponent<OrdenCamaras>();

        mainCamEffects = actionCameras.camaraPricipal.GetComponent<GestorEfectos>();
        eventsCamEffects = actionCameras.eventsCamera.GetComponent<GestorEfectos>();
        allCanvas = referenciaCanvas.GetComponent<Canvas>();

        if (canvasGuardar == null)
        {
            canvasGuardar = referenciaCanvas.Find("CanvasGuardar").GetComponent<Canvas>();
        }
    }

    /// <summary>
    /// Locking movement also makes the rigidbody kinematic and disables the capsule collider, and
    /// speed is zeroed in both directions.
    /// </summary>
    public void restringirMovimiento(bool activado)
    {
        movimientos.restringirMov = activado;
        movimientos.velocidad = 0;
        movimientos.rbody.isKinematic = activado;
        movimientos.capsCol.enabled = !activado;
    }

    public void deshabilitarInterfazPj(bool activado)
    {
        if (!activado)
        {
            canvasAccPj.enabled = true;
            canvasAccInventario.enabled = true;
        }
        else
        {
            canvasAccPj.enabled = false;
            canvasAccInventario.enabled = false;
        }
    }

    /// <summary>
    /// Pausing enemies takes effect at once, but resuming waits 2 seconds through
    /// habilitarEnemigos.
    /// </summary>
    public void deshabilitarEnemigos(bool detener)
    {
        if (detener)
        {
            movimientos.pausarEnemigos = detener;
        }
        else
        {
            StartCoroutine(habilitarEnemigos());
        }
    }

    IEnumerator habilitarEnemigos()
    {
        yield return new WaitForSeconds(2f);
        movimientos.pausarEnemigos = false;
    }

    public void offVisualComponentsCinematic(bool enabled)
    {
        allCanvas.enabled = enabled;
        actionCameras.camaraPricipal.enabled = enabled;
    }

    public void moverEnemigosNoAtacar(bool pausarAtaque)
    {
        movimientos.estadoCaminarEnemigos = pausarAtaque;
    }

    /// <summary>
    /// Toggles pause by setting Time.timeScale to 0 or 1, which also stops WaitForSeconds
    /// coroutines while paused.
    /// </summary>
    public void pauseGamePlay()
    {
        pausado = !pausado;
        Time.timeScale = pausado ? (0):(1);
    }

    public void eventoCamara(Vector3 posicionEvento, bool eventoTerminado)
    {
        movimientos.camaraScript.administrarEventoCam(posicionEvento, eventoTerminado);        
    }

    public void interfazCanvasGuardado(bool activado)
    {
        // The save canvas fade is started with false on every call, whether the canvas is being
        // shown or hidden.
        canvasGuardar.GetComponent<GuardarPartida>().activarFade(false,this);

        
       canvasGuardar.enabled = activado;

      
    }

    public void switchEventCam(Vector3 position, Vector3 direction, float smooth, bool orthographic,bool mainCamOn)
    {
        // Stopping OrdenCamaras coroutines first keeps an earlier camera transition from running
        // on top of the new one.
        actionCameras.StopAllCoroutines();

        if (mainCamOn)
        {
            actionCameras.verCamaraPrincipal();

        }
        else
        {
            actionCameras.verCamaraEvento(position, direction, smooth, orthographic);
        }

    }

    public void invisiblePj(bool invisible)
    {
        // The argument is inverted before reaching movAnimRbdy, so true here passes false to
        // setInvisible.
        invisible = !invisible;
        movimientos.setInvisible(invisible);
    }

    public void setCamEffect(int orderCam, int index, bool enabled)
    {

        // orderCam 1 selects the main camera effects; any other value selects the event camera.
        if (orderCam == 1)//1- cam principal
        {
            mainCamEffects.activeEffectIndex(index, enabled);
        }
        else//2- cam eventos encima de la principal
        {
            eventsCamEffects.activeEffectIndex(index, enabled);
        }
        
    }
}
