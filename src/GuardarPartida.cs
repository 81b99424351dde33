using UnityEngine;

/// <summary>
/// Save panel on "CanvasGuardar": it fades in when shown, its save button writes the game and its
/// close button gives control back to the player.
/// </summary>
public class GuardarPartida : MonoBehaviour
{
    // The panel's fade image.
    public FadeInterFaz imagenFade;
    public float duracion = 1f;
    private EventosMapa eventosMapa;

    /// <summary>
    /// As ControlFades.fade: accion true fades to black, false from black to clear (the panel
    /// appears). em is the player that opened the panel.
    /// </summary>
    public void activarFade(bool accion, EventosMapa em)
    {
        eventosMapa = em;
        imagenFade.fade(accion, duracion);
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
