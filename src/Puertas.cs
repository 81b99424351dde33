using System.Collections;
using UnityEngine;

/// <summary>
/// Door between maps. estadoPuerta 1 lets the player through to escenaSiguiente, arriving at door
/// idPuertaSiguiente there; any other value keeps it locked until its key item is used on it.
/// </summary>
public class Puertas : MonoBehaviour
{
    public int estadoPuerta;
    // {idMapa, categoria, slot} of this door's cell in datosMapas; GestorEscena fills it.
    public int[] idPuerta = new int[3];
    // Where the player stands on arriving through this door.
    public Transform posicion;
    public int llaveIdDesbloqueo;
    public string textoPuerta;

    // Build index of the map behind the door and index of the arrival door in that map's
    // posicionPuertas.
    public int escenaSiguiente;
    public int idPuertaSiguiente;

    public GestorEscena ge;
    public AudioClip sonidoAbrir;
    public AudioClip sonidoCerrar;
    public AudioClip sonidoDesbloquear;
    public AudioClip sonidoBloqueada;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if (ge == null)
        {
            ge = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();
        }
    }

    public void cargarSieguienteEscena()
    {
        StartCoroutine(yieldCargarSiguienteEscena());
    }

    IEnumerator yieldCargarSiguienteEscena()
    {
        ge.deshabilitarJugadorPuerta();
        audioSource.PlayOneShot(sonidoAbrir);
        ge.btnInteraccion.fadeCArgarEscena(true, 1f);
        yield return new WaitForSeconds(1f);
        // The next map's GestorEscena places the player at posicionPuertas[idPuertaAnterior].
        ge.eventosMapaPj.idPuertaAnterior = idPuertaSiguiente;
        ge.gce.cargarNuevaEscena(escenaSiguiente);
    }

    /// <summary>
    /// Called by GestorEscena.Start on the door the player arrives through: the door shuts behind
    /// the player, who is held until the 1.7 s fade-in is over.
    /// </summary>
    public void cerrarPuerta()
    {
        StartCoroutine(yieldCerrarPuerta());
    }

    IEnumerator yieldCerrarPuerta()
    {
        ge.deshabilitarJugadorPuerta();
        audioSource.PlayOneShot(sonidoCerrar);
        yield return new WaitForSeconds(1.7f);
        ge.habilitarJugadorPuerta();
        ge.btnInteraccion.botonInteraccion.enabled = true;
        ge.listoParaPasar = true;
    }

    // Unlocked for good: the saved door cell is set too.
    public void debloquearPuerta()
    {
        estadoPuerta = 1;
        ControlPersistencia.controlPersistencia.datosMapas[idPuerta[0], idPuerta[1], idPuerta[2]] = 1;
        audioSource.PlayOneShot(sonidoDesbloquear);
    }

    // Locked door without its key; BtnInteraccionAcciones shows textoPuerta beside this.
    public void puertaBloqueada()
    {
        audioSource.PlayOneShot(sonidoBloqueada);
    }
}
