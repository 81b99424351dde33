/*
 * Opens a grill with a lever while the player stands inside the trigger. Entering and leaving the
 * trigger set eventoActivo, and activarEvento starts the lever sequence only while it is true. The
 * sequence shows the lever, points the event camera at it and rotates it, then moves the camera to
 * the grill and slides the grill until its local y passes 11. terminarEvento then restores the
 * camera, controls and enemies and records the event. When estadoEvento is not 0, verificarEvento
 * sets the grill and lever straight to the end state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RejaSegundoPiso : GestorEventos {

    public bool eventoActivo;

    public Transform basePalanca;

    public Transform reja;

    /// <summary>
    /// At least two clips are needed: index 0 plays for the lever and index 1 for the grill.
    /// </summary>
    [SerializeField]
    private AudioClip[] audiosEvento;

    [SerializeField]
    private AudioSource audioSource;

    private EventosMapa eventosMapa;

    private BtnInteraccionAcciones fades;

    private Transform eventCamPostion1;

    private Transform eventCamPostion2;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        // Always uses this object's BoxCollider and replaces any value set in the Inspector.
        disparadorEvento = GetComponent<BoxCollider>();
        // Points are read by child index, so children 2 and 3, and child 1 for the lever when none
        // is assigned, must keep that order in the hierarchy.
        eventCamPostion1 = transform.GetChild(2);
        eventCamPostion2 = transform.GetChild(3);

        if (basePalanca == null)
        {
            basePalanca = transform.GetChild(1);
        }
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }

    public override void activarEvento()
    {
        if (eventoActivo)
        {
            StartCoroutine(accionPalanca());
        }

    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0) {//se encuentra false
            disparadorEvento.enabled = true;
            // The lever stays hidden until the sequence shows it.
            basePalanca.gameObject.SetActive(false);
        }
        else {//estado true
            disparadorEvento.enabled = false;
            // y = 11 is the same height at which the opening loop stops.
            reja.localPosition = new Vector3(reja.localPosition.x, 11f, reja.localPosition.z);
            basePalanca.gameObject.SetActive(true);
        }
        
    }

    public override void terminarEvento()
    {
        eventosMapa.setCamEffect(2, 1,false);
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0f, false, true);
        eventosMapa.setCamEffect(2, 0, false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.deshabilitarEnemigos(false);
        // Moves the trigger's center 100 units up, away from the lever spot, and turns off the
        // interaction button.
        disparadorEvento.center = new Vector3(disparadorEvento.center.x, disparadorEvento.center.y + 100, disparadorEvento.center.z);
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

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            fades = col.GetComponent<BtnInteraccionAcciones>();
            eventoActivo = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            eventoActivo = false;
        }
    }

    IEnumerator accionPalanca()
    {

        basePalanca.gameObject.SetActive(true);
        eventosMapa.switchEventCam(eventCamPostion1.position, basePalanca.position, 5f, false, false);
        eventosMapa.setCamEffect(2, 0, true);
            eventosMapa.restringirMovimiento(true);
            eventosMapa.deshabilitarInterfazPj(true);
            eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.invisiblePj(true);


        //play audio and effect
        audioSource.PlayOneShot(audiosEvento[0]);

        while(true)
        {
            // This compares the quaternion's y component, not an angle in degrees. The lever turns
            // 30 degrees per second about its own x axis until that component passes 0.8.
            if(basePalanca.rotation.y > 0.8f)
                break;
            basePalanca.Rotate(Vector3.right, 30f*Time.deltaTime);
            yield return null;
        }

        eventosMapa.switchEventCam(eventCamPostion2.position, reja.position,5f, false, false);
        eventosMapa.setCamEffect(2, 1, true);
        eventosMapa.invisiblePj(false);

        audioSource.PlayOneShot(audiosEvento[1]);

        //Animate the reja
        while (true)
        {
            if (reja.localPosition.y > 11f)
                break;
            // Translate moves in local space by default, here 1 unit per second along the grill's
            // forward axis; the loop ends once localPosition.y exceeds 11.
            reja.Translate(Vector3.forward * Time.deltaTime);
            yield return null;
        }

        terminarEvento();
    }
}
