/*
 * One-way lift that, on activation, disables enemies, the interface and player movement, then
 * rises. When it first reaches posicionArriba, it asks puertaAscensor to load the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AscensorPrincipal : Mecanismo
{
    public Puertas puertaAscensor;
    /// <summary>
    /// Private, so only OnTriggerEnter can fill these references. The player must enter the trigger
    /// before accionMecanismo runs.
    /// </summary>
    private EventosMapa eventosMapa;
    private movAnimRbdy movimientos;
    private Transform ascensorTr;
    [SerializeField] private AudioClip[] sonidosAscensor;
    private AudioSource audioSource;
    private bool enMovimiento;
    [SerializeField] private float posicionArriba;
    [SerializeField] private BoxCollider colAscensor;



    private void Awake()
    {
        ascensorTr = transform.parent.GetComponent<Transform>();
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void accionMecanismo()
    {
        // `enMovimiento` is never cleared, so only the first activation has any effect.
        if (enMovimiento) { return; }
        enMovimiento = true;
        cdAccion = true;
        eventosMapa.deshabilitarEnemigos(true);
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);
        movimientos.rbody.isKinematic = false;
        movimientos.capsCol.enabled = true;
        StartCoroutine(subirAscensor());
    }

    IEnumerator subirAscensor()
    {
        audioSource.PlayOneShot(sonidosAscensor[0]);
        yield return new WaitForSeconds(0.4f);
        audioSource.clip = sonidosAscensor[1];
        audioSource.Play();
        // Ensures cargarSieguienteEscena is called once. The loop has no exit, so the lift keeps
        // rising at 2 units per second until the coroutine stops along with its object.
        bool cargarEscena = false;
        colAscensor.enabled = false;
        while (true)
        {
            ascensorTr.Translate(Vector3.forward * Time.deltaTime * 2.0f);
            if ((ascensorTr.localPosition.y >= posicionArriba)&&(!cargarEscena))
            {
                puertaAscensor.cargarSieguienteEscena();
                cargarEscena = true;
                movimientos.capsCol.enabled = true;
                movimientos.rbody.isKinematic = false;
            }
            yield return null;
        }

    }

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
