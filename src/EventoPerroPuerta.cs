/*
 * Bursts a pair of doors open with an attacking enemy once the player reaches the trigger. While
 * the event is pending and flag [51,2,0] is 1, verificarEvento arms the trigger. Once the event is
 * done, it snaps the doors open and removes their colliders instead. On entry the trigger is
 * disabled and yieldAbrirPuerta shows the enemy, fires its Atacar animation trigger and re-enables
 * enemies. After 0.15 seconds it plays the sound and swings the doors each frame until they reach
 * the open pose. One second later terminarEvento only writes the completion flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventoPerroPuerta : GestorEventos
{

    public GameObject enemigo;
    public Animator animEnemigo;
    public Transform puertaIzquierda;
    public Transform puertaDerecha;
    [SerializeField] private BoxCollider colPuertaIzq;
    [SerializeField] private BoxCollider colPuertaDer;


    private EventosMapa personajeTemp;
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
        StartCoroutine(yieldAbrirPuerta());
    }


    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {
            if (ControlPersistencia.controlPersistencia.datosMapas[51, 2, 0] == 1)
            {
                disparadorEvento.enabled = true;
            }

        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;
            // The same open pose the animation ends on (left door at 270, right at 90 degrees of
            // local y), applied directly when the event is already done.
            puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 270, puertaIzquierda.localEulerAngles.z);
            puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 90, puertaDerecha.localEulerAngles.z);
            colPuertaIzq.enabled = false;
            colPuertaDer.enabled = false;
        }
    }

    public override void terminarEvento()
    {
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

    private IEnumerator yieldAbrirPuerta()
    {
        enemigo.SetActive(true);
        animEnemigo.SetTrigger("Atacar");
        // Enemies are enabled as the event starts, not held back.
        personajeTemp.deshabilitarEnemigos(false);
        yield return new WaitForSeconds(0.15f);
        audioSource.Play();

        while (true)
        {


            // Each door turns about its own forward axis at 250 degrees per second, in opposite
            // directions. At 60 frames per second that is about 4.2 degrees per frame.
            puertaIzquierda.Rotate(Vector3.forward, -250.0f * Time.deltaTime);
            puertaDerecha.Rotate(Vector3.forward, 250.0f * Time.deltaTime);


            // The loop has no other exit. localEulerAngles.y is reported in the range 0 to 360, so
            // once the left door's y reads below 270, both doors are snapped exactly to 270 and 90
            // and their colliders are removed.
            if (puertaIzquierda.localEulerAngles.y < 270)
            {
                puertaIzquierda.localEulerAngles = new Vector3(puertaIzquierda.localEulerAngles.x, 270, puertaIzquierda.localEulerAngles.z);
                puertaDerecha.localEulerAngles = new Vector3(puertaDerecha.localEulerAngles.x, 90, puertaDerecha.localEulerAngles.z);
                colPuertaIzq.enabled = false;
                colPuertaDer.enabled = false;
                break;
            }

            yield return null;
        }
        yield return new WaitForSeconds(1f);
        terminarEvento();
    }

}
