/*
 * Plays a boss reveal timeline when the player steps into the trigger, then hands control back
 * with the playable boss active. activarEvento hides the player's interface, blocks movement,
 * turns off the main camera and enables the timeline director. After duracionEvento seconds,
 * terminarEvento swaps the timeline boss for the real one, restores the camera and controls, and
 * writes 1 to the persistence array. When estadoEvento is 1, verificarEvento rebuilds the finished
 * scene instead of replaying anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EventoBossCientifico : GestorEventos
{
    [SerializeField]
    private PlayableDirector timeLine1;

    [SerializeField]
    private float duracionEvento;

    [SerializeField]
    private Camera camaraEvento;

    [SerializeField]
    private GameObject boss;

    [SerializeField]
    private GameObject bossTimeLine;

    [SerializeField]
    private GameObject cientifico;

    [SerializeField]
    private GameObject rastroSangre;

    [SerializeField]
    private Transform puertaIzq;

    [SerializeField]
    private Transform puertaDer;

    [SerializeField]
    private GestorEscena ge;

    private EventosMapa eventosMapa;

    public int[] temporalIdEvento = new int[3];

    void Awake()
    {
        //check if exist any disparador value, if not by default search the same object script boxn collider
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }

    }

    //coroutine to handle the start of the action
    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    //class for start the action
    public override void activarEvento()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        // The main camera stays off for the whole timeline and is enabled again only in
        // terminarEvento.
        eventosMapa.actionCameras.camaraPricipal.enabled = false;
        timeLine1.enabled = true;
        StartCoroutine(eventoActivo());
        ge.ga.PlayDangerMusic();
    }

    //verify is in PDA o loaded mode
    public override void verificarEvento()
    {

        // Only 1 is handled here; for any other value the scene keeps its editor setup and the
        // trigger stays usable.
        if (estadoEvento == 1)
        {
            timeLine1.enabled = false;
            disparadorEvento.enabled = false;
            bossTimeLine.SetActive(false);
            rastroSangre.SetActive(true);
            cientifico.SetActive(false);
            // Only the z angles change, set to fixed values of -90 here and 90 on the left door,
            // which match the door pose of the finished state.
            puertaDer.localEulerAngles = new Vector3(puertaDer.localEulerAngles.x, puertaDer.localEulerAngles.y, -90f);
            puertaIzq.localEulerAngles = new Vector3(puertaIzq.localEulerAngles.x, puertaIzq.localEulerAngles.y, 90f);
            StartCoroutine(yieldVerificarEvento());
        }

    }

    //class to terminator event
    public override void terminarEvento()
    {

        timeLine1.enabled = false;
        camaraEvento.enabled = false;
        // The timeline copy of the boss is hidden, and the playable boss is shown in its place.
        boss.SetActive(true);
        bossTimeLine.SetActive(false);
        eventosMapa.actionCameras.camaraPricipal.enabled = true;
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        ge.ga.PlayDangerMusic();
        rastroSangre.SetActive(true);
        // The indices come from armandoEventoId, which must run before the event ends.
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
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

    //on trigger script
    private void OnTriggerEnter(Collider objColision)
    {
        //verify if contact is with the tag or name and then execute method
        if (objColision.tag == "Player")
        {
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            activarEvento();
        }
    }

    /// <summary>
    /// Waits one second after the finished state is rebuilt, then plays danger music only if the
    /// boss's EnemyManager reports it alive. The boss object must carry an EnemyManager.
    /// </summary>
    IEnumerator yieldVerificarEvento() {
        yield return new WaitForSeconds(1f);
        if (!boss.GetComponent<EnemyManager>().enemigoMuerto)
        {
            ge.ga.PlayDangerMusic();
        }
    }
}
