/*
 * Closes a pair of doors behind the player the moment they walk into the trigger, and keeps the
 * doorway blocked afterwards. OnTriggerEnter disables the trigger, caches the player's EventosMapa
 * and calls activarEvento. activarEvento locks the player, interface and enemies and switches to
 * the event camera while yieldCerrarPuerta swings the doors shut. terminarEvento then enables the
 * blocking collider, releases the player, restores the camera and writes 1 to the event's
 * persistence slot. When the state is already 1, verificarEvento rebuilds that closed state
 * directly.
 */
using UnityEngine;

public class EventoBloquearPuerta : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    [SerializeField]
    Transform puertaIzquierda;
    [SerializeField]
    Transform puertaDerecha;
    [SerializeField]
    Transform eventsCamPos;
    [SerializeField]
    BoxCollider puertaBloqueada;
    EventosMapa personajeTemp;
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
        StartCoroutine(yieldCerrarPuerta());
        personajeTemp.deshabilitarInterfazPj(true);
        personajeTemp.restringirMovimiento(true);
        personajeTemp.deshabilitarEnemigos(true);
        // The event camera sits at eventsCamPos and looks at a point 1.7 units above this
        // trigger's position.
        personajeTemp.switchEventCam(eventsCamPos.position, transform.position + Vector3.up*1.7f, 0, false, false);        
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {

        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
            // Enabling puertaBloqueada here gives a loaded game the same blocked doorway that
            // terminarEvento leaves after the live sequence.
            puertaBloqueada.enabled = true;
            // The doors keep their X and Y angles; the Z values of -90 and 90 set the saved
            // closed pose.
            puertaIzquierda.localRotation = Quaternion.Euler(puertaIzquierda.localEulerAngles.x, puertaIzquierda.localEulerAngles.y,-90);
            puertaDerecha.localRotation = Quaternion.Euler(puertaDerecha.localEulerAngles.x, puertaDerecha.localEulerAngles.y, 90);
        }
    }
    public override void terminarEvento()
    {
        puertaBloqueada.enabled = true;
        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.deshabilitarEnemigos(false);
        // Same positions as in activarEvento; only the last argument changes from false to true.
        personajeTemp.switchEventCam(eventsCamPos.position, transform.position + Vector3.up * 1.7f, 0, false, true);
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
            personajeTemp = objColision.GetComponent<EventosMapa>();
            activarEvento();
        }
    }

    /// <summary>
    /// After 0.3 s the doors turn about their local Z axis at 180 degrees per second in opposite
    /// directions, one step per frame. The loop ends only when the left door's Y Euler reading
    /// passes 340, and both Y angles are then snapped to 358 and 2. After that the sound and the
    /// player's asustado animation trigger play, and 2 s later terminarEvento runs.
    /// </summary>
    System.Collections.IEnumerator yieldCerrarPuerta()
    {
        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            puertaIzquierda.Rotate(Vector3.forward * 180 * Time.deltaTime);
            puertaDerecha.Rotate(Vector3.forward * -180 * Time.deltaTime);
            if (puertaIzquierda.localEulerAngles.y > 340)
            {
                puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 358, puertaIzquierda.localEulerAngles.z);
                puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 2, puertaDerecha.localEulerAngles.z);
                break;
            }
            yield return null;
        }
        audioSource.Play();
        personajeTemp.GetComponent<movAnimRbdy>().anim.SetTrigger("asustado");
        yield return new WaitForSeconds(2f);
        terminarEvento();
    }

}
