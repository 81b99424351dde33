/*
 * Plays a short cutscene that reveals two dogs when the player stands inside the trigger box and
 * presses the Interaccion button. OnTriggerEnter arms the event and caches the player's
 * EventosMapa and camera script, and OnTriggerExit disarms it. Update fires activarEvento once and
 * then disables the trigger. yieldActivarPerros drives the camera, enemies and sound on a fixed
 * timetable and ends in terminarEvento, which frees the player and writes 1 to the event's
 * persistence slot.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class EventoActivacionPerros : GestorEventos
{
    /// <summary>
    /// Persistence indices filled by armandoEventoId. Until it runs, all three are 0, so
    /// terminarEvento would write to slot [0,0,0].
    /// </summary>
    public int[] temporalIdEvento = new int[3];
    EventosMapa personajeTemp;
    AudioSource audioSource;
    [SerializeField]    
    GameObject perro1;
    [SerializeField]
    GameObject perro2;
    camara ajusteCamara;
    bool puedeDispararEvento;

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
        // StartCoroutine runs yieldActivarPerros up to its first yield before returning, so the
        // dogs appear and the camera is reset before the interface and movement are locked here.
        StartCoroutine(yieldActivarPerros());
        personajeTemp.deshabilitarInterfazPj(true);
        personajeTemp.restringirMovimiento(true);
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {
           
        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
        }
    }
    public override void terminarEvento()
    {
        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.eventoCamara(Vector3.zero, true);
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
            puedeDispararEvento = true;
            personajeTemp = objColision.GetComponent<EventosMapa>();
            ajusteCamara = objColision.GetComponent<movAnimRbdy>().camaraScript;
        }
    }
    void Update()
    {
        if (puedeDispararEvento && CrossPlatformInputManager.GetButtonDown("Interaccion"))
        {
            activarEvento();
            // Clearing the flag and disabling the trigger stop a second press, or a later
            // re-entry, from starting the sequence again.
            puedeDispararEvento = false;
            disparadorEvento.enabled = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            puedeDispararEvento = false;
        }
    }

    /// <summary>
    /// Timeline: dogs, camera reset and enemy lock happen at once. At 0.3 s the camera aims 1 unit
    /// above perro1 and the sound plays, at 1.3 s enemies resume, and at 2.3 s terminarEvento runs.
    /// </summary>
    System.Collections.IEnumerator yieldActivarPerros()
    {        
        perro1.SetActive(true);
        perro2.SetActive(true);
        ajusteCamara.ajusteInicialCamara();
        personajeTemp.deshabilitarEnemigos(true);
        yield return new WaitForSeconds(0.3f);
        personajeTemp.eventoCamara(perro1.transform.position + Vector3.up*1, false);
        audioSource.Play();
        yield return new WaitForSeconds(1f);
        personajeTemp.deshabilitarEnemigos(false);
        yield return new WaitForSeconds(1f);
        terminarEvento();
    }
}
