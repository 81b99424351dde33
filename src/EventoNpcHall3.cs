/*
 * Bursts the hall doors open with an attacking enemy the first time the player enters the trigger.
 * OnTriggerEnter disables the trigger, caches the player's EventosMapa and calls activarEvento.
 * The coroutine shows the enemy, swings the doors and ends in terminarEvento, which frees the
 * player and writes the persistence slot. When that slot's state is already 1, verificarEvento
 * reproduces the opened doors.
 */
using UnityEngine;

public class EventoNpcHall3 : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    public GameObject enemigo;
    public Animator animEnemigo;
    public Transform puertaIzquierda;
    public Transform puertaDerecha;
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
        StartCoroutine(yieldAbrirPuerta());
        personajeTemp.deshabilitarInterfazPj(true);
        personajeTemp.restringirMovimiento(true);       
        // By this line StartCoroutine has already activated the enemy and fired its Atacar
        // trigger. The camera aims 1.7 units above the enemy.
        personajeTemp.eventoCamara(enemigo.transform.position + Vector3.up*1.7f, false);
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {

        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
            puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 270, puertaIzquierda.localEulerAngles.z);
            puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 90, puertaDerecha.localEulerAngles.z);
        }
    }
    public override void terminarEvento()
    {
        personajeTemp.deshabilitarInterfazPj(false);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.eventoCamara(enemigo.transform.position + Vector3.up * 1.7f, true);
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
    /// The doors turn about local Z at 250 degrees per second, one step per frame, until the left
    /// door's Y Euler reading drops under 270. Both are then snapped to 270 and 90, the values
    /// verificarEvento also uses. If the left door already reads below 270, the loop stops after
    /// one step.
    /// </summary>
    System.Collections.IEnumerator yieldAbrirPuerta()
    {
        enemigo.SetActive(true);
        animEnemigo.SetTrigger("Atacar");
        yield return new WaitForSeconds(0.3f);
        audioSource.Play();
        while (true)
        {
            puertaIzquierda.Rotate(Vector3.forward * -250 * Time.deltaTime);
            puertaDerecha.Rotate(Vector3.forward * 250 * Time.deltaTime);
            if (puertaIzquierda.localEulerAngles.y < 270)
            {
                puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 270, puertaIzquierda.localEulerAngles.z);
                puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 90, puertaDerecha.localEulerAngles.z);
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(1f);
        terminarEvento();
    }
}
