/*
 * Runs the cutscene in which a dagger is placed and door puerta3 is set to state 1. OnTriggerEnter
 * caches the player's EventosMapa and BtnInteraccionAcciones and sets eventoActivo, OnTriggerExit
 * clears it, and activarEvento starts accionDaga only while that flag is set. accionDaga moves the
 * event camera between two child markers and plays the sounds. It then hands over to
 * terminarEvento, which restores the player, sets the door state and writes the persistence slot.
 */
using UnityEngine;

public class EventoCuadroDaga : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    public bool eventoActivo;
    public Transform dagaModelo;
    public Transform puerta3;
    EventosMapa eventosMapa;
    BtnInteraccionAcciones fades;
    Transform eventCamPostion1;
    Transform eventCamPostion2;
    sonidos eventSounds;
    void Awake()
    {
        // Children are read by index: 0 is the dagger when dagaModelo is not assigned, and 1 and 2
        // are the two camera markers. Reordering them in the hierarchy changes the shots.
        disparadorEvento = GetComponent<BoxCollider>();
        eventCamPostion1= transform.GetChild(1);
        eventCamPostion2 = transform.GetChild(2);
        eventSounds = GetComponent<sonidos>();
        if(dagaModelo == null)
        {
            dagaModelo = transform.GetChild(0);
        }
    }

    public override void activarEvento()
    {
        if (eventoActivo)
        {
            StartCoroutine(accionDaga());
        }
    }
    public override void verificarEvento()
    {
        if(estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
            dagaModelo.gameObject.SetActive(false);
        }
        else
        {
            disparadorEvento.enabled = false;
            dagaModelo.gameObject.SetActive(true);
            // Door state 1 is applied here as well as in terminarEvento, so a loaded game gets the
            // same door as the live sequence.
            puerta3.GetComponent<Puertas>().estadoPuerta = 1;
        }
    }

    public override void terminarEvento()
    {
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);
        eventosMapa.setCamEffect(2, 0, false);
        puerta3.GetComponent<Puertas>().estadoPuerta = 1;
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.deshabilitarEnemigos(false);
        eventosMapa.invisiblePj(false);
        // The trigger is not disabled here but shifted 100 units up its local Y, so the player is
        // no longer inside it.
        disparadorEvento.center = new Vector3(disparadorEvento.center.x, disparadorEvento.center.y + 100f, disparadorEvento.center.z);
        fades.botonInteraccion.enabled = false;
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }

    public override void interaccionProyectil()
    {

    }

    void OnTriggerEnter (Collider col)
    {
        
                if (col.CompareTag("Player"))
                {
                    eventosMapa = col.GetComponent<EventosMapa>();
                    fades = col.GetComponent<BtnInteraccionAcciones>();
                    eventoActivo = true;
                }
        
    }

    void OnTriggerExit(Collider col)
    {        
            if (col.CompareTag("Player"))
            {
                eventoActivo = false;
            }        
    }

    /// <summary>
    /// Timeline: the camera goes to marker 1 looking at the dagger, the effect turns on, and the
    /// player is locked and hidden. At 1.5 s the dagger appears with PonerDaga, at 3.5 s the camera
    /// cuts to marker 2 looking at puerta3 with PuertaBloqueada, and at 5.5 s terminarEvento runs.
    /// </summary>
    System.Collections.IEnumerator accionDaga()
    {
        eventosMapa.switchEventCam(eventCamPostion1.position, dagaModelo.position, 0, false, false);
        eventosMapa.setCamEffect(2, 0, true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.invisiblePj(true);
        yield return new WaitForSeconds(1.5f);
        dagaModelo.gameObject.SetActive(true);
        eventSounds.reproducirSonido("PonerDaga");
        yield return new WaitForSeconds(2f);
        eventosMapa.switchEventCam(eventCamPostion2.position, puerta3.position, 0, false, false);
        eventSounds.reproducirSonido("PuertaBloqueada");
        yield return new WaitForSeconds(2);
        terminarEvento();
    }
}
