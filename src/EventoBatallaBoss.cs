/*
 * Runs the intro to a boss fight when the player enters a trigger. Entry disables the trigger and
 * caches EventosMapa and the player Animator. activarEvento switches to the event camera, hides
 * the UI, locks movement, plays the timeline and danger music, and fires asustado2 after 1 s.
 * After duracionEvento seconds, terminarEvento restores control, swaps the cinematic boss for the
 * fighting one, changes the elevator text and records the event. It then polls the boss once a
 * second until its health reaches 0, and at that point tags the elevator object Mecanismo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EventoBatallaBoss : GestorEventos
{
    [SerializeField] private PlayableDirector timeLine1;
    [SerializeField] private float duracionEvento;
    [SerializeField] private Camera camaraEvento;
    [SerializeField] private GameObject bossLabCinematic;
    [SerializeField] private GameObject bossLabEnemigo;
    [SerializeField] private GameObject tagOnAscensor;
    [SerializeField] private ObjetosExtra bocadilloAscensor;
    [SerializeField] private RecibirAtaquesBossLab vidaBossLab;
    [SerializeField] private GestorEscena ge;
    private EventosMapa eventosMapa;
    private Animator pjAnimator;
    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        camaraEvento.enabled = true;
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        timeLine1.enabled = true;
        StartCoroutine(eventoActivo());
        // Runs alongside eventoActivo. If duracionEvento is under 1 s, the asustado2 trigger fires
        // after the event has already ended.
        StartCoroutine(animacionEdward());
        ge.ga.PlayDangerMusic();
    }

    public override void verificarEvento()
    {
        
    }

    public override void terminarEvento()
    {
        timeLine1.enabled = false;
        camaraEvento.enabled = false;
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
        eventosMapa.deshabilitarEnemigos(false);
        // Only one boss object is active at a time: the cinematic model is hidden as the enemy
        // model is shown.
        bossLabCinematic.SetActive(false);
        bossLabEnemigo.SetActive(true);
        bocadilloAscensor.textoObjetoExtra = "First i have to finish this monster";
        StartCoroutine(checkBossStatus());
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

    IEnumerator animacionEdward()
    {
        yield return new WaitForSeconds(1.0f);
        pjAnimator.SetTrigger("asustado2");
    }

    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            disparadorEvento.enabled = false;
            eventosMapa = objColision.GetComponent<EventosMapa>();
            // The player must carry movAnimRbdy; its animator is kept for animacionEdward.
            pjAnimator = objColision.GetComponent<movAnimRbdy>().anim;
            activarEvento();
        }
    }

    IEnumerator checkBossStatus()
    {
        // The first check runs at once, then one each second. A boss that reaches 0 health 2.3 s
        // after terminarEvento is seen at the 3 s check.
        while (true)
        {
            if(vidaBossLab.vida <= 0)
            {
                // Retagging the elevator and breaking is the only way out of this loop.
                tagOnAscensor.tag = "Mecanismo";
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
}
