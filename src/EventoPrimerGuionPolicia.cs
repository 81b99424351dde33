using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Police line. It plays a voice clip with a subtitle while the player is locked, then saves the
/// event.
/// </summary>
public class EventoPrimerGuionPolicia : GestorEventos
{
    private EventosMapa personajeTemp;

    private BtnInteraccionAcciones interaccionAcciones;

    [SerializeField]
    private string subtituloEvento;

    [SerializeField]
    private AudioClip audioEvento;

    private AudioSource audioSource;

    public int[] temporalIdEvento = new int[3];

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        //check if exist any disparador value, if not by default search the same object script boxn collider
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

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
            // When not done, the trigger is re-armed only if the progress entry [24,3,2] is set.
            if(ControlPersistencia.controlPersistencia.datosMapas[24,3,2] == 1)
            {
                //enable again the trigger and not to activate the event
                disparadorEvento.enabled = true;
            }

        }
        else if (estadoEvento == 1)
        {

        }

    }
    //class to terminator event
    public override void terminarEvento()
    {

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
        personajeTemp.deshabilitarInterfazPj(true);
        personajeTemp.restringirMovimiento(true);
        audioSource.PlayOneShot(audioEvento);
        interaccionAcciones.subtitulos(subtituloEvento);
        // The lock lasts a fixed 4 s, whatever the clip's length.
        yield return new WaitForSeconds(4f);
        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        // Progress is saved here, because terminarEvento does nothing for this event.
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
    }

    //on trigger script
    private void OnTriggerEnter(Collider objColision)
    {
        //verify if contact is with the tag or name and then execute method
        if (objColision.tag == "Player")
        {
            // The trigger is disabled first, so the line plays once.
            disparadorEvento.enabled = false;
            personajeTemp = objColision.GetComponent<EventosMapa>();
            interaccionAcciones = objColision.GetComponent<BtnInteraccionAcciones>();
            activarEvento();
        }
    }
}
