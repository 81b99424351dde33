/*
 * Moves a lift between three heights: lower (1), middle (2) and upper (3). `nivel` is the current
 * level, and `nivelAnterior` decides where the middle level leads next. Start places the lift at
 * level 2 with `nivelAnterior` 3, so the first activation goes down. From level 1 the lift returns
 * to 2. If `nivelSuperiorDesbloqueado` is set at that moment, the next trip continues to 3;
 * otherwise it goes back to 1. From level 3 it returns to 2, and the next trip goes to 1.
 * accionMecanismo also handles the player, the event camera, the paired lift and `colliderStop`;
 * accionGenerador only moves the lift.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ascensor3 : Mecanismo
{
    public Mecanismo ascensorParalelo;
    public EventosMapa eventosMapa;
    public movAnimRbdy movimientos;
    private Transform ascensorTr;
    [SerializeField] private AudioClip[] sonidosAscensor;
    private AudioSource audioSource;
    [SerializeField] private int nivel; //nivel actual del ascensor, en el nivel de inicio se establece en 2
    [SerializeField] private int nivelAnterior; // nivel del que se viene en el caso de encontrarte en el nivel central, o nivel del que se viene si no te encuentras en estos niveles
    /// <summary>
    /// Overwritten by Start and by every activation with one of posInferior, posMedio or
    /// posSuperior, so inspector values are not used as targets.
    /// </summary>
    [SerializeField] private float posicionArriba;
    [SerializeField] private float posicionAbajo;
    [SerializeField]  private float posInferior; //posicion del nivel inferior
    [SerializeField]  private float posMedio; //posicion del nivel central
    [SerializeField]  private float posSuperior; //posicion del nivel superior
    /// <summary>
    /// Enabled when the lift leaves the middle level and disabled when it heads back to it; only
    /// accionMecanismo changes it.
    /// </summary>
    [SerializeField] private BoxCollider colliderStop;
    /// <summary>
    /// Guards both entry points until a coroutine reports arrival.
    /// </summary>
    private bool enMovimiento;
    public bool nivelSuperiorDesbloqueado; //Si estas en el nivel central, y accionas el mecanismo te llevara al nivel superior si ha sido desbloqueado,
                                            //sino te llevara de nuevo al nivel inferior
    public Transform eventsCamPos;
    public Transform eventsCamLookDir;





    private void Awake()
    {
        ascensorTr = transform.parent.GetComponent<Transform>();
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Overrides any inspector values for the level state.
    /// </summary>
    private void Start()
    {
        nivel = 2;
        nivelAnterior = 3;
        posicionAbajo = posInferior;
        posicionArriba = posMedio;
    }

    public override void accionMecanismo()
    {
        // Setting the flag before the paired call stops a paired lift that calls back from
        // starting a second trip here.
        if (enMovimiento) { return; }
        enMovimiento = true;
        cdAccion = true;
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        movimientos.rbody.isKinematic = false;
        movimientos.capsCol.enabled = true;
        if (ascensorParalelo)
        {
            // The paired lift acts with its own references; none are handed over here.
            ascensorParalelo.accionMecanismo();
            // The event camera is switched only when a paired lift exists, but both coroutines
            // switch it back on arrival in every case.
            eventosMapa.switchEventCam(eventsCamPos.position, eventsCamLookDir.position, 0f, false, false);
        }
        //en este algoritmo los casos "if" se corresponden a si te encuentras en el nivel inferior, los casos else if se corresponden
        //a si te encuentras en el nivel central, los casos else se corresponden a si te encuentras en el nivel superior
        if (nivel == 1) { 
            // Example: with the upper level unlocked, trips go 1→2 with nivelAnterior 1, then 2→3
            // with nivelAnterior 2, then 3→2 with nivelAnterior 3, then 2→1.
            nivel = 2;
            // The unlock is read when leaving level 1, so unlocking it while the lift waits at
            // level 2 has no effect until the next round trip.
            if (nivelSuperiorDesbloqueado)
            {
                nivelAnterior = 1;
            }
            else
            {
                nivelAnterior = 3;
            }
            posicionArriba = posMedio;
            colliderStop.enabled = false;
            StartCoroutine(subirAscensor());
        }
        else if(nivel == 2) {
            if (nivelAnterior == 1)
            {
                nivel = 3;
                nivelAnterior = 2;
                // Only the target of the chosen direction is reassigned; the other target keeps
                // its last value.
                posicionArriba = posSuperior;
                StartCoroutine(subirAscensor());
            }
            else
            {
                nivel = 1;
                nivelAnterior = 2;
                posicionAbajo = posInferior;
                StartCoroutine(bajarAscensor());
            }
            colliderStop.enabled = true;
        }
        else
        {
            // Arriving at level 2 from above sets nivelAnterior to 3, so the next trip from the
            // middle goes down.
            nivel = 2;
            nivelAnterior = 3;
            posicionAbajo = posMedio;
            colliderStop.enabled = false;
            StartCoroutine(bajarAscensor());
        }
    }

    /// <summary>
    /// Same level state machine as accionMecanismo, but it does not touch the interface, the
    /// player's physics, the paired lift, the camera or colliderStop.
    /// </summary>
    public void accionGenerador()
    {
        if (enMovimiento) { return; }
        enMovimiento = true;
        cdAccion = true;
        eventosMapa.restringirMovimiento(true);
        if (nivel == 1)
        {
            nivel = 2;
            if (nivelSuperiorDesbloqueado)
            {
                nivelAnterior = 1;
            }
            else 
            {
                nivelAnterior = 3;
            }
            posicionArriba = posMedio;
            StartCoroutine(subirAscensor());
        }
        else if (nivel == 2)
        {
            if (nivelAnterior == 1)
            {
                nivel = 3;
                nivelAnterior = 2;
                posicionArriba = posSuperior;
                StartCoroutine(subirAscensor());
            }
            else
            {
                nivel = 1;
                nivelAnterior = 2;
                posicionAbajo = posInferior;
                StartCoroutine(bajarAscensor());
            }
        }
        else
        {
            nivel = 2;
            nivelAnterior = 3;
            posicionAbajo = posMedio;
            StartCoroutine(bajarAscensor());
        }
    }


    /// <summary>
    /// Identical to the lift coroutines elsewhere, except that on arrival it also returns the
    /// camera through switchEventCam.
    /// </summary>
    IEnumerator subirAscensor()
    {
        audioSource.PlayOneShot(sonidosAscensor[0]);
        yield return new WaitForSeconds(0.4f);
        audioSource.clip = sonidosAscensor[1];
        audioSource.Play();
        while (true)
        {
            ascensorTr.Translate(Vector3.forward * Time.deltaTime * 1.0f);
            if (ascensorTr.localPosition.y >= posicionArriba)
            {
                ascensorTr.localPosition = new Vector3(ascensorTr.localPosition.x, posicionArriba, ascensorTr.localPosition.z);
                enMovimiento = false;
                cdAccion = false;
                audioSource.Stop();
                audioSource.PlayOneShot(sonidosAscensor[2]);
                eventosMapa.restringirMovimiento(false);
                eventosMapa.deshabilitarInterfazPj(false);
                eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0f, false, true);
                break;
            }
            yield return null;
        }

    }

    /// <summary>
    /// Downward mirror; it stops at posicionAbajo, which is either posInferior or posMedio
    /// depending on the branch that started it.
    /// </summary>
    IEnumerator bajarAscensor()
    {
        audioSource.PlayOneShot(sonidosAscensor[0]);
        yield return new WaitForSeconds(0.4f);
        audioSource.clip = sonidosAscensor[1];
        audioSource.Play();
        while (true)
        {
            ascensorTr.Translate(Vector3.forward * Time.deltaTime * -1.0f);
            if (ascensorTr.localPosition.y <= posicionAbajo)
            {
                ascensorTr.localPosition = new Vector3(ascensorTr.localPosition.x, posicionAbajo, ascensorTr.localPosition.z);
                enMovimiento = false;
                cdAccion = false;
                audioSource.Stop();
                audioSource.PlayOneShot(sonidosAscensor[2]);
                eventosMapa.restringirMovimiento(false);
                eventosMapa.deshabilitarInterfazPj(false);
                eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 0f, false, true);
                break;
            }
            yield return null;
        }
    }


    /// <summary>
    /// Keeps the first Player's references; later entries do not replace them.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (eventosMapa == null)
            {
                eventosMapa = col.GetComponent<EventosMapa>();
            }
            if (movimientos == null)
            {
                movimientos = col.GetComponent<movAnimRbdy>();
            }

        }
    }
}
