using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// John's death cinematic. It loads cinematic scene 59, then places the player facing lookRotation,
/// shows John and restores control after duracionEvento.
/// </summary>
public class CinematicaJhonMuere : GestorEventos
{
    private EventosMapa personajeTemp;

    private BtnInteraccionAcciones fades;

    [SerializeField]
    private float duracionEvento;

    [SerializeField]
    private Transform posicionFinalPj;

    [SerializeField]
    private Transform lookRotation;

    [SerializeField]
    private Transform john;

    [SerializeField]
    private GestorCargaEscenas gce;

    public int[] temporalIdEvento = new int[3];

    void Awake()
    {
        
        //check if exist any disparador value, if not by default search the same object script boxn collider
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

    }

    //coroutine to handle the start of the action
    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    //class for start the action
    public override void activarEvento()
    {
        StartCoroutine(yieldActivarEvento());
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        if (estadoEvento == 0) //mode is in PDA
        {
            // When not done, the trigger is re-armed only if the progress entry [27,3,3] is set.
            // Otherwise it keeps its scene setting.
            if (ControlPersistencia.controlPersistencia.datosMapas[27, 3, 3] == 1)
            {
                //enable again the trigger and not to activate the event
                disparadorEvento.enabled = true;
            }

        }
        else
        {
            // In any other state, John is shown at once.
            john.gameObject.SetActive(true);
        }
    }
    //class to terminator event
    public override void terminarEvento()
    {
        gce.ge.ga.accionSalirCinematica();
        gce.cerrarEscena("CinematicPoliciaMainHall");
        personajeTemp.transform.position = posicionFinalPj.position;
        // The facing is computed from posicionFinalPj with Y zeroed, so the player only turns
        // about the vertical axis.
        personajeTemp.transform.rotation = Quaternion.LookRotation(new Vector3(lookRotation.position.x, 0f, lookRotation.position.z)  - new Vector3(posicionFinalPj.position.x,0f, posicionFinalPj.position.z));
        john.gameObject.SetActive(true);
        personajeTemp.offVisualComponentsCinematic(true);
        fades.fadeCArgarEscena(false, 1.6f);
        personajeTemp.restringirMovimiento(false);
        gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();

        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
        // Enemies stay disabled until the event has been saved.
        personajeTemp.deshabilitarEnemigos(false);
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }

    //class to interaccion with projectile
    public override void interaccionProyectil()
    {


    }

    IEnumerator yieldActivarEvento()
    {
        fades.fadeCArgarEscena(true, 1.5f);
        personajeTemp.restringirMovimiento(true);
        // Enemies are disabled here and again 1.5 s later by yieldOffEnemies, once the fade has
        // finished.
        personajeTemp.deshabilitarEnemigos(true);
        StartCoroutine(yieldOffEnemies());
        // Scene 59 loads at 1.4 s, just before the 1.5 s fade completes, and duracionEvento counts
        // from this point.
        yield return new WaitForSeconds(1.4f);
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(59);
        gce.ge.ga.accionAudioEntrarCinematica();
    }

    //on trigger script
    private void OnTriggerEnter(Collider objColision)
    {
        //verify if contact is with the tag or name and then execute method
        if (objColision.tag == "Player")
        {
            disparadorEvento.enabled = false;
            // personajeTemp and fades are only set here, so activarEvento needs the trigger to
            // have fired first.
            personajeTemp = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
            activarEvento();
        }
    }

    IEnumerator yieldOffEnemies() {
       
        yield return new WaitForSeconds(1.5f);
        personajeTemp.deshabilitarEnemigos(true);
    }
}
