using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Stalker boss spawned by GestorEscena.invocarBoss: chases the player with its NavMeshAgent from
/// the start. In reach it grabs ("alcanzar", which Ataques turns into the strangling); a little
/// farther it jumps ("ataqueSalto"), and saltarAtrapar picks whether the jump ends in the grab or
/// is a plain hit. Stands still while doblegado, enEspera, strangling or with enemies paused; walks
/// without attacking while estadoCaminarEnemigos is set.
/// </summary>
public class BossIA : MonoBehaviour
{
    public Transform edward;
    public Transform transf;
    Vector3 dir = Vector3.zero;
    public NavMeshAgent agent;
    public Animator anim;
    public GestorAudios gestorAudios; //lo asigna GestorEscena al invocarlo
    private movAnimRbdy movimientosPj;
    public BoxCollider colManos; //collider golpeMano de Ataques; el jugador queda sujeto a el al estrangular
    public bool doblegado; //derribado, lo controla RecibirAtaquesBoss
    public bool enEspera;
    public bool estrangulando; //lo controla Ataques
    public bool saltarAtrapar;
    public bool atacando;
    public float distanciaAlcanzar = 2f;
    public float distanciaSalto = 6f;
    bool puedeAtacar = true;
    Vector3 edwardPos;

    void Start()
    {
        edward = GameObject.FindGameObjectWithTag("Player").transform; //el objetivo del enemigo va a ser el jugador
        if (transf == null)
        {
            transf = GetComponent<Transform>();
        }
        if (agent == null)
        {
            agent = GetComponent<NavMeshAgent>();
        }
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
        movimientosPj = edward.GetComponent<movAnimRbdy>();
    }

    void Update()
    {
        if (edward)
        {
            edwardPos = edward.position;
            agent.destination = edwardPos;

            bool quieto = movimientosPj.pausarEnemigos || doblegado || enEspera || estrangulando;
            if (agent.isStopped != quieto)
            {
                agent.isStopped = quieto;
            }
            anim.SetFloat("velocidad", agent.velocity.sqrMagnitude);

            if (agent.remainingDistance < distanciaSalto && Time.frameCount > 1 && !quieto && !atacando)
            {
                rotacion();
            }
            if (!quieto && !movimientosPj.muerto && !movimientosPj.estadoCaminarEnemigos)
            {
                cicloAtaques();
            }
        }
    }

    void cicloAtaques()
    {
        // Sin ruta calculada remainingDistance vale 0, lo que no significa que el jugador este cerca
        if (agent.remainingDistance != 0 && agent.hasPath && agent.remainingDistance < distanciaSalto && puedeAtacar)
        {
            puedeAtacar = false;
            if (agent.remainingDistance < distanciaAlcanzar)
            {
                anim.SetTrigger("alcanzar");
            }
            else
            {
                // La mitad de los saltos terminan atrapando al jugador
                saltarAtrapar = Random.Range(0, 2) == 0;
                anim.SetBool("saltarAtrapar", saltarAtrapar);
                anim.SetTrigger("ataqueSalto");
            }
            StartCoroutine(ataque());
        }
    }

    /// <summary>
    /// Hand hitbox on for 1.5 s, then 2.5 s of cooldown.
    /// </summary>
    IEnumerator ataque()
    {
        atacando = true;
        colManos.enabled = true;
        yield return new WaitForSeconds(1.5f);
        colManos.enabled = false;
        atacando = false;
        yield return new WaitForSeconds(2.5f);
        puedeAtacar = true;
    }

    void rotacion()
    {
        dir = new Vector3(edwardPos.x, 0, edwardPos.z) - new Vector3(transf.position.x, 0, transf.position.z);
        Quaternion rot = Quaternion.LookRotation(dir);
        transf.rotation = Quaternion.Lerp(transf.rotation, rot, 5f * Time.deltaTime);
    }
}
