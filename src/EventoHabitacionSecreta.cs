/*
 * Plays the lever cutscene that opens a grate. activarEvento starts accionPalanca, which locks and
 * hides the player, pulls the lever, runs the gear animators and sound, and raises the grate. It
 * then shows the statues-room image briefly and calls terminarEvento to release everything and
 * write the persistence slot. OnTriggerEnter only caches the player's EventosMapa and
 * BtnInteraccionAcciones, so the player must have entered before activarEvento runs.
 * verificarEvento puts the lever, gears and grate into the pose that matches the saved state.
 */
using UnityEngine;

public class EventoHabitacionSecreta : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    public Transform basePalanca;
    public Transform reja;
    public Animator[] engranes = new Animator[3];
    public AudioSource audioEngranes;
    public Canvas imgStatuesRoom;
    EventosMapa eventosMapa;
    BtnInteraccionAcciones fades;
    Transform eventCamPostion;
    sonidos sonidosEvento;
    Vector3 eventCamStart;
    void Awake()
    {
        disparadorEvento = GetComponent<BoxCollider>();
        sonidosEvento = GetComponent<sonidos>();
        eventCamPostion = transform.GetChild(1);
        // The marker position is copied once here, so every shot in accionPalanca starts from
        // where child 1 was at load, even if it moves later.
        eventCamStart = eventCamPostion.position; 
        if (basePalanca == null)
        {
            basePalanca = transform;
        }
    }
    public override void activarEvento()
    {
        StartCoroutine(accionPalanca());
    }
    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
            audioEngranes.Stop();
            // Resets only the lever's X angle to 0, keeping Y and Z; accionPalanca rotates it from
            // this pose.
            basePalanca.rotation = Quaternion.Euler(0, basePalanca.eulerAngles.y, basePalanca.eulerAngles.z);
            for (int i = 0; i < engranes.Length; i++)
            {
                engranes[i].enabled = false;
            }
        }
        else
        {
            disparadorEvento.enabled = false;
            // -3.3 is the same height at which the raising loop in accionPalanca stops.
            reja.localPosition = new Vector3(reja.localPosition.x, -3.3f, reja.localPosition.z);
        }
    }

    public override void terminarEvento()
    {
        eventosMapa.switchEventCam(Vector3.zero,Vector3.zero,0,false,true);
        eventosMapa.setCamEffect(2,0,false);
        eventosMapa.invisiblePj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.deshabilitarEnemigos(false);
        disparadorEvento.enabled = false;       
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

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            fades = col.GetComponent<BtnInteraccionAcciones>();
        }
    }

    System.Collections.IEnumerator accionPalanca()
    {
        eventosMapa.switchEventCam(eventCamStart,basePalanca.position,7,false,false);
        eventosMapa.setCamEffect(2, 0, true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.deshabilitarEnemigos(true);        
        eventosMapa.invisiblePj(true);
        yield return new WaitForSeconds(0.8f);
        sonidosEvento.reproducirSonido("ArranqueMecanismo");

        // This tests the quaternion's x component, not an angle in degrees. Rotating at 25 degrees
        // per second raises it until it passes 0.58.
        while (true)
        {
            if (basePalanca.rotation.x > 0.58f)
            {
                break;
            }
            basePalanca.Rotate(Vector3.right * 25 * Time.deltaTime);
            yield return null;
        }

        // Each later switchEventCam keeps the start position and the value 7 and only changes the
        // target: first the gears, then the grate.
        eventosMapa.switchEventCam(eventCamStart, engranes[0].transform.position, 7, false, false);
        yield return new WaitForSeconds(0.5f);
        audioEngranes.Play();
        for (int i = 0; i < engranes.Length; i++)
        {
            engranes[i].enabled = true;
        }
        yield return new WaitForSeconds(3f);
        eventosMapa.switchEventCam(eventCamStart, reja.position, 7, false, false);
        // The grate moves along its own forward axis at 0.5 units per second. The loop ends only
        // when that motion lifts localPosition.y above -3.3, so the grate must start below that
        // height.
        while (true)
        {
            if (reja.localPosition.y > -3.3f)
            {
                break;
            }
            reja.Translate(Vector3.forward * 0.5f * Time.deltaTime);
            yield return null;
        }
        // After 1.3 s the statues image shows for 3 s with the RocaMoviendose sound, and then
        // terminarEvento runs.
        yield return new WaitForSeconds(1.3f);
        imgStatuesRoom.enabled = true;
        sonidosEvento.reproducirSonido("RocaMoviendose");
        yield return new WaitForSeconds(3f);
        imgStatuesRoom.enabled = false;
        terminarEvento();
    }

   

}
