using UnityEngine;

/// <summary>
/// Title scene manager, on the same object as GestorCargaEscenas and EventoCinematica1. It starts
/// the opening presentation the first time; once seen, it goes straight to the saved map.
/// </summary>
public class GestorEscenaPrincipal : MonoBehaviour
{
    public GestorAudios ga;
    public GameObject player;

    void Start()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (ga == null)
        {
            ga = GetComponentInChildren<GestorAudios>();
        }

        BtnInteraccionAcciones fades = player.GetComponent<BtnInteraccionAcciones>();
        // The main fade image clears from black in 2 s.
        fades.fadeInicialActivar();

        // presentacionInicial is set to 1 by EventoCinematica1 when the presentation ends.
        if (ControlPersistencia.controlPersistencia.presentacionInicial == 0)
        {
            GetComponent<EventoCinematica1>().activarEvento();
        }
        else
        {
            // Shows the loading object until the map's GestorEscena fades in.
            fades.fadeEscenaInicioSinPresentacion(true);
            GetComponent<GestorCargaEscenas>().cargarEscenaInicial();
        }
    }
}
