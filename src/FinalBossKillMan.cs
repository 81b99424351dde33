/*
 * Plays a timeline-driven scene with the boss and another character, then hides both.
 * OnTriggerEnter disables the trigger, caches the player's EventosMapa and Animator and calls
 * activarEvento. activarEvento locks the player, moves the camera to eventsCamPos, enables the
 * PlayableDirector and fires the asustado2 trigger. After duracionEvento, terminarEvento disables
 * the timeline, hides both characters, frees the player and writes the persistence slot.
 */
using UnityEngine;
using UnityEngine.Playables;

public class FinalBossKillMan : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    [SerializeField]
    PlayableDirector timeLine1;
    [SerializeField]
    Transform eventsCamPos;
    EventosMapa eventosMapa;
    [SerializeField]
    float duracionEvento;
    [SerializeField]
    GameObject boss;
    [SerializeField]
    GameObject hombre;
    Animator pjAnimator;

    void Awake()
    {
        
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    System.Collections.IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {       
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.eventoCamara(eventsCamPos.position, false);       
        timeLine1.enabled = true;
        pjAnimator.SetTrigger("asustado2");
        StartCoroutine(eventoActivo());
    }

    public override void verificarEvento()
    {
        // Only the finished state is handled; in state 0 the scene is left as it was set up.
        if (estadoEvento == 1)
        {
            timeLine1.enabled = false;
            disparadorEvento.enabled = false;
            boss.SetActive(false);
            hombre.SetActive(false);
        }
    }

    public override void terminarEvento()
    {
        timeLine1.enabled = false;
        boss.SetActive(false);
        hombre.SetActive(false);
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarEnemigos(false);
        eventosMapa.eventoCamara(eventsCamPos.position, true);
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
            eventosMapa = objColision.GetComponent<EventosMapa>();
            pjAnimator = objColision.GetComponent<movAnimRbdy>().anim;
            activarEvento();
        }
    }
}
