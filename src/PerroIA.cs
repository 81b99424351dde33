using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases the player over the NavMesh once detected, turns to face them when close and attacks on a
/// cooldown; position comes from root motion, not from the agent.
/// </summary>
public class PerroIA : MonoBehaviour
{
    //edward esta clase es funcionalidad completa
    public Transform edward;
    public Transform transf;
    Vector3 dir = Vector3.zero;
    public NavMeshAgent agent;
    public Animator anim;
    private movAnimRbdy movimientosPj;
    public bool atacando;
    public bool detectarJugador;
    public BoxCollider colManos;
    bool puedeAtacar = true;
    [SerializeField]
    private sonidos sonidos;

    void Start()
    {
        edward = GameObject.FindGameObjectWithTag("Player").transform; //el objetivo del enemigo va a ser el jugador
        if (transf == null)
        { //nos aseguramos de que se le haya asignado al transform del enemigo, si no se le asigna a mano se le asigana automaticamente
            transf = GetComponent<Transform>();
        }
        if (agent == null)
        {
            agent = GetComponent<NavMeshAgent>(); //se le asigna el getcomponent tmb por que si no el enemigo no se mueve
        }
        if (anim == null)
        {
            anim = GetComponent<Animator>(); //asigna a la componente para animacion
        }
        movimientosPj = edward.GetComponent<movAnimRbdy>();
        if (sonidos == null)
        {
            sonidos = GetComponent<sonidos>();
        }
        // With updatePosition off the agent only simulates; OnAnimatorMove writes the transform,
        // so the two must be pulled back together every frame in Update.
        agent.updatePosition = false; //activa el root motion, si dejas esto en true al animator le entra diarrea constante
    }

    Vector3 edwardPos;

    void Update()
    {

        if (edward)
        {
            // Read every frame because the player moves; a value cached in Start would leave the
            // dog chasing a stale point.
            edwardPos = edward.position; // tengo problemas al quere dejar este dato en el start, por lo tanto seguire con esto por ahora


            agent.destination = edwardPos; // movimiento del enemigo, se mueve hacia el target

            // Pause wins over detection; before the player enters the trigger the agent stays
            // stopped but still keeps a path to them.
            if (movimientosPj.pausarEnemigos)
            {
                if (!agent.isStopped)
                {
                    agent.isStopped = true;
                }
            }
            else if (detectarJugador)
            {
                if (agent.isStopped)
                {
                    agent.isStopped = false;
                }
            }
            else
            {
                if (!agent.isStopped)
                {
                    agent.isStopped = true;
                }
            }

            Vector3 velocidadDesplazamiento = agent.nextPosition - transf.position;

            float veloc = agent.velocity.sqrMagnitude; // esta linea y la siguiente son para mover la capsula de navmesh
            anim.SetFloat("Velocidad", veloc);

            // Pulls the simulated agent 90% of the way back towards the animated body, so a gap of
            // 1 unit shrinks to 0.1 and the two never drift apart.
            agent.nextPosition = transform.position + 0.9f * velocidadDesplazamiento;

            // The frame count check skips the first frame, when remainingDistance may not yet
            // reflect a computed path.
            if (agent.remainingDistance < 1.8f && Time.frameCount > 1)
            {
                if (!atacando)
                {
                    // Turning is skipped during an attack so the bite keeps the direction it
                    // started in.
                    rotacion();
                }
            }

            if (!movimientosPj.muerto && !movimientosPj.pausarEnemigos && detectarJugador)
            {
                cicloAtaques();
            }
        }
    }

    private void OnAnimatorMove()
    {
        if (anim)
        {
            Vector3 posicion = anim.rootPosition;
            // Root motion gives X and Z, but height is taken from the agent so the body follows
            // the NavMesh surface.
            posicion.y = agent.nextPosition.y;
            transf.position = posicion;
        }
    }

    void cicloAtaques()
    {
        if (Time.frameCount > 1f)
        {
            // A zero remainingDistance with no path means nothing has been calculated yet, which
            // would otherwise read as the player being in range.
            if (agent.remainingDistance != 0 && agent.hasPath && agent.remainingDistance < 4.5f)
            {
                if (puedeAtacar)
                {
                    StartCoroutine(ataque());
                    // Cleared at once so the coroutine starts only once; ataque sets it back to
                    // true at its end.
                    puedeAtacar = false;
                }
            }
        }
    }

    /// <summary>
    /// One attack cycle: hitbox on for 1.3 s, then 3.5 s of walking, so a new attack can start at
    /// most every 4.8 s.
    /// </summary>
    IEnumerator ataque()
    {
        anim.SetTrigger("Atacar");
        atacando = true;
        colManos.enabled = true;
        this.sonidos.reproducirSonido("DogAttack");
        yield return new WaitForSeconds(1.3f);
        colManos.enabled = false;
        atacando = false;
        anim.SetBool("Caminando", true);
        this.sonidos.reproducirSonido("DogStand");
        yield return new WaitForSeconds(3.5f);
        anim.SetBool("Caminando", false);
        puedeAtacar = true;
    }

    void rotacion()
    {
        // Y is flattened so the dog only yaws; if the player is directly above, dir is zero and
        // LookRotation gets no direction.
        dir = new Vector3(edwardPos.x, 0, edwardPos.z) - new Vector3(transf.position.x, 0, transf.position.z);
        Quaternion rot = Quaternion.LookRotation(dir);
        // A factor of 5 * deltaTime makes the turn ease in over several frames instead of
        // snapping.
        transf.rotation = Quaternion.Lerp(transf.rotation, rot, 5f * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col) //deteccion de poder contra el enemigo
    {
        if (col.CompareTag("Player"))
        {
            // Detection is never reset, so once the player touches the trigger the dog chases for
            // good.
            detectarJugador = true;
        }
    }

    public void onColManos()
    {
        colManos.enabled = true;
    }

    public void offColManos()
    {
        colManos.enabled = false;
    }
}
