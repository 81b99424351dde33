/*
 * Breakable glass event. A projectile hit spawns the shattered prefab in place of the intact mesh,
 * plays the break sound, saves the event as done and enables a separate switch collider. The
 * pieces fall under physics for 1.5 seconds, then are frozen and their colliders turned off. On
 * load, verificarEvento keeps the object active only while estadoEvento is 0.
 */
using System.Collections;
using UnityEngine;

public class EventoRomperVidrio : GestorEventos
{
    public BoxCollider colliderInterruptor;
    public GameObject destroyedVersion;

    private AudioSource asGlass;
    private MeshRenderer meshVidrio;

    private Rigidbody[] bodies;
    private MeshCollider[] colls;

    public int[] temporalIdEvento = new int[3];


    private void Awake()
    {
        disparadorEvento = GetComponent<BoxCollider>();
        asGlass = GetComponent<AudioSource>();
        meshVidrio = GetComponent<MeshRenderer>();
    }

    IEnumerator desactivarVidrios()
    {
        yield return new WaitForSeconds(1.5f);
        // bodies and colls share one index, so the prefab needs a MeshCollider for each Rigidbody,
        // in the same order.
        for(int i = 0; i < bodies.Length; i++)
        {
            bodies[i].isKinematic = true;
            bodies[i].useGravity = false;
            colls[i].enabled = false;
        }
    }

    public override void verificarEvento()
    {
        if(estadoEvento == 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }

    public override void interaccionProyectil()
    {
        GameObject romperVidrio = Instantiate(destroyedVersion, transform.position, transform.rotation);
        asGlass.Play();
        disparadorEvento.enabled = false;
        // The renderer and trigger are turned off rather than the whole object, because this
        // object must stay active to run the coroutine below.
        meshVidrio.enabled = false;

        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0],temporalIdEvento[1],temporalIdEvento[2]] = 1;
        colliderInterruptor.enabled = true;
        bodies = romperVidrio.GetComponentsInChildren<Rigidbody>();
        colls = romperVidrio.GetComponentsInChildren<MeshCollider>();
        StartCoroutine(desactivarVidrios());
    }

    public override void activarEvento() { }
    public override void terminarEvento() { }
}
