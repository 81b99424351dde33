/*
 * Plays a brief scene with the objSara figure when the player enters the trigger. OnTriggerEnter
 * disables the trigger, caches the player's EventosMapa and BtnInteraccionAcciones and calls
 * activarEvento. activarEvento locks the player, shows objSara with its movement on, plays the
 * first clip and starts the eventoActivo timer. After duracionEvento, terminarEvento hides
 * objSara, plays the second clip, shows subtituloEvento and writes the persistence slot.
 */
using UnityEngine;

public class EventoSaraPiso3 : GestorEventos
{    
    public int[] temporalIdEvento = new int[3];
    public MovimientoSaraSombra objSara;
    public Transform eventsCamPos;
    public BoxCollider puertaAccesoPendulos;
    EventosMapa eventosMapa;
    BtnInteraccionAcciones interaccionAcciones;
    [SerializeField]
    string subtituloEvento;
    [SerializeField]
    AudioClip[] audiosEvento;
    float duracionEvento;
    AudioSource audioSource;

    void Awake()
    {
        // Seconds between activarEvento and terminarEvento.
        duracionEvento = 3.5f;
        audioSource = GetComponent<AudioSource>();
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    System.Collections.IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.eventoCamara(eventsCamPos.position, false);
        objSara.gameObject.SetActive(true);
        objSara.activarMovimiento = true;
        audioSource.PlayOneShot(audiosEvento[0]);
        StartCoroutine(eventoActivo());
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {

        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
            // The passage collider becomes solid only when this event is done and the fixed
            // persistence slot [40, 3, 0] also holds 1.
            if(ControlPersistencia.controlPersistencia.datosMapas[40, 3, 0] == 1)
            {
                puertaAccesoPendulos.isTrigger = false;
            }
        }
    }

    public override void terminarEvento()
    {                      
        objSara.activarMovimiento = false;
        objSara.gameObject.SetActive(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarEnemigos(false);
        eventosMapa.eventoCamara(eventsCamPos.position, true);
        audioSource.PlayOneShot(audiosEvento[1]);
        interaccionAcciones.subtitulos(subtituloEvento);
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

    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            interaccionAcciones = objColision.GetComponent<BtnInteraccionAcciones>();
            activarEvento();
        }
    }
}
