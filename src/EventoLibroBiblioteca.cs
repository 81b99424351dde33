/*
 * Runs a scripted library event. With the player inside the trigger, activarEvento moves the
 * camera to a book, slides the book back to its start, then cuts to a door that slides until it
 * returns to its own start. verificarEvento sets the starting state from the saved estadoEvento:
 * if the event is unsolved it lowers and hides the book and shifts the door 1.6 units.
 * OnTriggerEnter caches the player components that the coroutine and terminarEvento use, so the
 * player must enter the trigger before activarEvento runs. Completion is saved as 1 in the map
 * cell set by armandoEventoId.
 */
using System.Collections;
using UnityEngine;

public class EventoLibroBiblioteca : GestorEventos
{
    public bool eventoActivo;
    public Transform libroModelo;

    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    private Transform eventCamPostion1;
    private Transform eventCamPostion2;
    public Transform puerta;
    private sonidos eventSounds;

    private float bookStartPosY;
    private float doorStartPosZ;

    public int[] temporalIdEvento = new int[3];


    void Awake()
    {
        disparadorEvento = GetComponent<BoxCollider>();
        // The camera anchors are the second and third children, so the child order in the
        // hierarchy matters.
        eventCamPostion1 = transform.GetChild(1);
        eventCamPostion2 = transform.GetChild(2);
        eventSounds = GetComponent<sonidos>();

        if (libroModelo == null)
        {
            libroModelo = transform.GetChild(0);
        }
        // These starting positions are the targets where the two animation loops in accionLibro
        // stop.
        bookStartPosY = libroModelo.localPosition.y;
        doorStartPosZ = puerta.localPosition.z;
    }

    public override void activarEvento()
    {
        if (eventoActivo)
        {
            StartCoroutine(accionLibro());
        }
    }

    public override void verificarEvento()
    {
        if(estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
            // The book is set to local height -0.12 and the door is moved 1.6 units along its back
            // axis, which gives the event distance to animate both back to their recorded starts.
            libroModelo.localPosition = new Vector3(libroModelo.localPosition.x, -0.12f, libroModelo.localPosition.z);
            puerta.localPosition -= Vector3.forward * 1.6f;
            libroModelo.gameObject.SetActive(false);
        }
        else
        {
            disparadorEvento.enabled = false;
            libroModelo.gameObject.SetActive(true);
        }
    }

    public override void terminarEvento()
    {
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0, false, true);
        eventosMapa.setCamEffect(2, 0, false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.deshabilitarEnemigos(false);
        eventosMapa.invisiblePj(false);

        // Raising the trigger's center by 100 units moves it away from the player, so the trigger
        // can no longer set eventoActivo even though the collider stays enabled.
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

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            eventosMapa = col.GetComponent<EventosMapa>();
            fades = col.GetComponent<BtnInteraccionAcciones>();

            eventoActivo = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            eventoActivo = false;
        }
    }

    IEnumerator accionLibro()
    {
        eventosMapa.switchEventCam(eventCamPostion1.position, libroModelo.position, 100, false, false);
        eventosMapa.setCamEffect(2, 0, true);
        GetComponent<ResaltarInteractuable>().resetMaterial();
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.invisiblePj(true);
        
        libroModelo.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        eventSounds.reproducirSonido("ArrastrarLibro");
        // Moves the book 0.3 units per second along its own axis until its local height reaches
        // the recorded start.
        while (true)
        {
            libroModelo.Translate(-Vector3.right * Time.deltaTime * 0.3f);
            if(libroModelo.localPosition.y >= bookStartPosY)
            {
                break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);
        eventosMapa.switchEventCam(eventCamPostion2.position, puerta.position, 100, false, false);
        eventSounds.reproducirSonido("AbrirPasajeMadera");
        // Same pattern for the door, which stops when its local z is back at the value recorded in
        // Awake.
        while (true)
        {
            puerta.Translate(-Vector3.up * Time.deltaTime);
            if (puerta.localPosition.z >= doorStartPosZ)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        terminarEvento();
    }
}
