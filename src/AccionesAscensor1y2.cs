/*
 * Moves a lift between two local heights each time it is activated, and can set off a paired lift
 * at the same time. accionMecanismo locks the player's input and interface, passes its player
 * references to the paired lift, flips `abajo`, swaps the active colliders and starts a coroutine.
 * That coroutine slides the parent transform until it reaches the target height, then unlocks
 * everything. accionGenerador makes the same move without touching the interface, the player's
 * physics or the paired lift. `enMovimiento` blocks any new activation until the coroutine
 * arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccionesAscensor1y2 : Mecanismo
{
    //Ascensor 1 y 2 se tratan igual pues son identicos, cuando un ascensor se utiliza el otro ascensor suele activarse tambien

    public Mecanismo ascensorParalelo;
    public EventosMapa eventosMapa;
    public movAnimRbdy movimientos;
    /// <summary>
    /// Parent transform of this object; it is the body that actually moves, while this component
    /// sits on a child.
    /// </summary>
    private Transform ascensorTr;
    /// <summary>
    /// Index 0 is played once at departure, index 1 is looped during travel, and index 2 is played
    /// once on arrival, so at least three clips are needed.
    /// </summary>
    [SerializeField] private AudioClip[] sonidosAscensor;
    private AudioSource audioSource;
    /// <summary>
    /// Set by both entry points and cleared only by a coroutine on arrival; while it is true, both
    /// entry points return at once.
    /// </summary>
    public bool enMovimiento;
    /// <summary>
    /// Flipped before the coroutine starts, so during travel it already names the destination:
    /// false means the lift is going up.
    /// </summary>
    [SerializeField] private bool abajo;
    /// <summary>
    /// Both heights are compared against localPosition.y of the parent transform.
    /// </summary>
    [SerializeField] private float posicionArriba;
    [SerializeField] private float posicionAbajo;
    /// <summary>
    /// Only indices 0 and 1 are used, and only when a paired lift exists, so each array needs at
    /// least two entries in that case.
    /// </summary>
    [SerializeField] private BoxCollider[] collidersAbajo;
    [SerializeField] private BoxCollider[] collidersArriba;




    private void Awake()
    {
        // Throws if this object has no parent.
        ascensorTr = transform.parent.GetComponent<Transform>();
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void accionMecanismo()
    {
        // Setting the flag before calling the paired lift also ends the mutual calls. If the
        // paired lift calls back into this one, it finds `enMovimiento` already true and returns.
        if (enMovimiento) { return; }
        enMovimiento = true;
        // Inherited flag; it stays true for the whole trip and is cleared with `enMovimiento` on
        // arrival.
        cdAccion = true;
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        // eventosMapa and movimientos are dereferenced without checks, so they must already be set
        // by the inspector, by OnTriggerEnter or by a paired lift.
        movimientos.rbody.isKinematic = false;
        movimientos.capsCol.enabled = true;
        // Unity's bool conversion treats a missing or destroyed object as false.
        if (ascensorParalelo)
        {
            // The parallel lift moves with this lift's player references; the player may never
            // have entered its trigger.
            if (ascensorParalelo is AccionesAscensor1y2 paralelo)
            {
                paralelo.eventosMapa = eventosMapa;
                paralelo.movimientos = movimientos;
            }
            ascensorParalelo.accionMecanismo();
        }
        if (abajo)
        {
            abajo = false;
            // Going up turns on the lower colliders and turns off the upper ones; going down does
            // the opposite.
            if (ascensorParalelo) 
            {
                collidersArriba[0].enabled=false;
                collidersArriba[1].enabled = false;
                collidersAbajo[0].enabled = true;
                collidersAbajo[1].enabled = true;
            }
            StartCoroutine(subirAscensor());
        }
        else 
        {
            abajo = true;
            if (ascensorParalelo)
            {
                collidersArriba[0].enabled = true;
                collidersArriba[1].enabled = true;
                collidersAbajo[0].enabled = false;
                collidersAbajo[1].enabled = false;
            }
            StartCoroutine(bajarAscensor());
        }
    }

    /// <summary>
    /// Same move without disabling the interface or touching the player's rigidbody or the paired
    /// lift. Arrival still calls deshabilitarInterfazPj(false).
    /// </summary>
    public void accionGenerador()
    {
        if (enMovimiento) { return; }
        enMovimiento = true;
        cdAccion = true;
        eventosMapa.restringirMovimiento(true);
        if (abajo)
        {
            abajo = false;
            if (ascensorParalelo)
            {
                collidersArriba[0].enabled = false;
                collidersArriba[1].enabled = false;
                collidersAbajo[0].enabled = true;
                collidersAbajo[1].enabled = true;
            }
            StartCoroutine(subirAscensor());
        }
        else
        {
            abajo = true;
            if (ascensorParalelo)
            {
                collidersArriba[0].enabled = true;
                collidersArriba[1].enabled = true;
                collidersAbajo[0].enabled = false;
                collidersAbajo[1].enabled = false;
            }
            StartCoroutine(bajarAscensor());
        }
    }


    /// <summary>
    /// Moves along the object's own forward axis, but stops on localPosition.y. Forward must
    /// therefore raise local y, or the loop never ends. At 1 unit per second and 60 frames per
    /// second, each step is about 0.017.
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
                // Snaps to the exact height to remove the last frame's overshoot.
                ascensorTr.localPosition = new Vector3(ascensorTr.localPosition.x, posicionArriba, ascensorTr.localPosition.z);
                enMovimiento = false;
                cdAccion = false;
                audioSource.Stop();
                audioSource.PlayOneShot(sonidosAscensor[2]);
                eventosMapa.restringirMovimiento(false);
                eventosMapa.deshabilitarInterfazPj(false);
                break;
            }
            yield return null;
        }
        
    }

    /// <summary>
    /// Mirror of subirAscensor, moving backward until localPosition.y falls to posicionAbajo.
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
                break;
            }
            yield return null;
        }
    }


    /// <summary>
    /// Stores the components of the first Player to enter; later entries do not replace references
    /// that are already set.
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
