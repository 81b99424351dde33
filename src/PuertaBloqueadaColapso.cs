/*
 * One-time message at a blocked door. OnTriggerEnter caches the player's BtnInteraccionAcciones,
 * and activarEvento disables the trigger, plays the sound, shows the subtitle and saves 1 in the
 * map cell set by armandoEventoId. verificarEvento disables the trigger when the event is already
 * done.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuertaBloqueadaColapso : GestorEventos
{
    private BtnInteraccionAcciones subtitulos;
    private AudioSource audioSource;
    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    public override void activarEvento()
    {
        disparadorEvento.enabled = false;
        audioSource.Play();
        // subtitulos is set only in OnTriggerEnter, so activarEvento needs the player to have
        // entered the trigger first.
        subtitulos.subtitulos("I can’t come back It’s risky");
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }
    }

    public override void terminarEvento()
    {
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
            subtitulos = objColision.GetComponent<BtnInteraccionAcciones>();
        }
    }
}
