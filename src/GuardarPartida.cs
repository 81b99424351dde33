using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Save panel on "CanvasGuardar": it fades in when shown, its save button writes the game and its
/// close button gives control back to the player.
/// </summary>
public class GuardarPartida : MonoBehaviour
{
    public Image imagenFade;
    public float duracion = 1f;
    private bool estaEnTransicion;
    private float transicion;
    private bool estaActivado;
    private EventosMapa eventosMapa;

    private void Awake()
    {
        transicion = 0.0f;
    }

    void Update()
    {
        if (estaEnTransicion)
        {
            transicion += estaActivado ? Time.deltaTime * (1 / duracion) : -Time.deltaTime * (1 / duracion);
            imagenFade.color = Color.Lerp(new Color(0, 0, 0, 0), Color.black, transicion);

            if (transicion > 1f || transicion < 0f)
            {
                estaEnTransicion = false;
                imagenFade.enabled = false;
            }
        }
    }

    /// <summary>
    /// As ControlFades.fade: accion true fades to black, false from black to clear (the panel
    /// appears). em is the player that opened the panel.
    /// </summary>
    public void activarFade(bool accion, EventosMapa em)
    {
        eventosMapa = em;
        imagenFade.enabled = true;
        estaActivado = accion;
        estaEnTransicion = true;
        transicion = estaActivado ? 0 : 1;
    }

    // Boton guardar: one more save, recorded under this map's name, then the file is written.
    public void guardarPartida()
    {
        GestorEscena ge = eventosMapa.GetComponent<movAnimRbdy>().ge;
        ControlPersistencia.controlPersistencia.numSaves++;
        ControlPersistencia.controlPersistencia.savesList.Add(ge.saveMapName);
        ControlPersistencia.controlPersistencia.guardar();
    }

    // Boton cerrar: hides the panel and gives control back.
    public void cerrarGuardado()
    {
        eventosMapa.interfazCanvasGuardado(false);
        eventosMapa.GetComponent<BtnInteraccionAcciones>().habilitarHacion();
    }
}
