/*
 * Shows a one-off spoken subtitle when the player reaches this spot; it records nothing in
 * persistence, and its other overrides do nothing.
 */
using UnityEngine;

public class EventoEncerrado : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    BtnInteraccionAcciones subtitulos;
    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    

    public override void activarEvento()
    {
        // Moving the trigger 100 units up its local Y puts it out of reach instead of disabling
        // it. subtitulos must already be cached by OnTriggerEnter, which does not call
        // activarEvento itself.
        disparadorEvento.center = new Vector3(disparadorEvento.center.x, disparadorEvento.center.y + 100f, disparadorEvento.center.z);
        audioSource.Play();
        subtitulos.subtitulos("Oh Shit, this is closed… I’ve got to find another way to go out!");
    }

    public override void verificarEvento()
    {

    }

    public override void terminarEvento()
    {
        
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        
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
