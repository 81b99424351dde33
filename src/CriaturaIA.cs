using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Creature: once it detects the player it chases them with its NavMeshAgent, faces them when close
/// and attacks in reach on a cooldown. While estadoCaminarEnemigos is set it walks but does not
/// attack.
/// </summary>
public class CriaturaIA : MonoBehaviour
{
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

            // Quieta mientras los enemigos estan pausados, antes de detectar al jugador y durante el golpe
            bool quieta = movimientosPj.pausarEnemigos || !detectarJugador || atacando;
            if (agent.isStopped != quieta)
            {
                agent.isStopped = quieta;
            }
            anim.SetFloat("Velocidad", agent.velocity.sqrMagnitude);

            if (agent.remainingDistance < 1.8f && Time.frameCount > 1 && !atacando)
            {
                rotacion();
            }
            if (!movimientosPj.muerto && !movimientosPj.pausarEnemigos && !movimientosPj.estadoCaminarEnemigos && detectarJugador)
            {
                cicloAtaques();
            }
        }
    }

    void cicloAtaques()
    {
        // Sin ruta calculada remainingDistance vale 0, lo que no significa que el jugador este cerca
        if (agent.remainingDistance != 0 && agent.hasPath && agent.remainingDistance < 1.8f && puedeAtacar)
        {
            puedeAtacar = false;
            StartCoroutine(ataque());
        }
    }

    /// <summary>
    /// Hitbox on for 1.3 s, then 2 s of cooldown.
    /// </summary>
    IEnumerator ataque()
    {
        anim.SetTrigger("Atacar");
        atacando = true;
        colManos.enabled = true;
        yield return new WaitForSeconds(1.3f);
        colManos.enabled = false;
        atacando = false;
        yield return new WaitForSeconds(2f);
        puedeAtacar = true;
    }

    void rotacion()
    {
        dir = new Vector3(edwardPos.x, 0, edwardPos.z) - new Vector3(transf.position.x, 0, transf.position.z);
        Quaternion rot = Quaternion.LookRotation(dir);
        transf.rotation = Quaternion.Lerp(transf.rotation, rot, 5f * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col) //deteccion del jugador
    {
        if (col.CompareTag("Player"))
        {
            detectarJugador = true;
        }
    }
}
