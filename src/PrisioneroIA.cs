using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Same chase and root motion scheme as the dog, but it stops in place to attack at close range.
/// </summary>
public class PrisioneroIA : MonoBehaviour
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
        // The agent only simulates; OnAnimatorMove moves the body, so Update must keep pulling the
        // agent back to it.
        agent.updatePosition = false; //activa el root motion, si dejas esto en true al animator le entra diarrea constante
    }

    Vector3 edwardPos;

    void Update()
    {

       
        if(edward)
        {
            edwardPos = edward.position; // tengo problemas al quere dejar este dato en el start, por lo tanto seguire con esto por ahora


            agent.destination = edwardPos; // movimiento del enemigo, se mueve hacia el target

            // Pause takes precedence; an undetected prisoner keeps its agent stopped while the
            // destination still updates.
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
            // Moves the agent to within 10% of its former gap from the animated body, keeping
            // simulation and animation in step.
            agent.nextPosition = transform.position + 0.9f * velocidadDesplazamiento;

            // Skips frame one, before the first path exists, so remainingDistance is not trusted
            // yet.
            if (agent.remainingDistance < 1.8f && Time.frameCount > 1)
            {
                if (!atacando)
                {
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
        // Unlike the dog there is no Animator null check, so anim must be set by Start before the
        // first animator pass.
        Vector3 posicion = anim.rootPosition;
        // Height comes from the agent so the body sits on the NavMesh while the animation drives X
        // and Z.
        posicion.y = agent.nextPosition.y;
        transf.position = posicion;

    }

    void cicloAtaques()
    {
        if (Time.frameCount > 1f)
        {
            // Zero distance without a path means no route yet, not that the player is reached.
            if (agent.remainingDistance != 0 && agent.hasPath)
            {
                if (agent.remainingDistance < 1.5f)
                {
                    if (agent.speed != 0f)
                    {
                        // Speed is zeroed while in range so the prisoner holds its ground during
                        // the swing rather than pushing into the player.
                        agent.speed = 0f;
                    }
                    if (puedeAtacar)
                    {
                        StartCoroutine(ataque());
                        puedeAtacar = false;
                    }
                }
                else if (agent.speed != 1f)
                {
                    if (!atacando)
                    {
                        agent.speed = 1f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attack lasts 1.3 s and then 2 s of cooldown, so attacks start at most every 3.3 s.
    /// </summary>
    IEnumerator ataque()
    {
        anim.SetTrigger("Atacar");
        atacando = true;
        this.sonidos.reproducirSonido("PrisionerAttack");
        yield return new WaitForSeconds(1.3f);
        atacando = false;
        yield return new WaitForSeconds(2f);
        puedeAtacar = true;
    }

    void rotacion()
    {
        // Y is dropped so only yaw changes; a zero vector gives LookRotation no direction.
        dir = new Vector3(edwardPos.x, 0, edwardPos.z) - new Vector3(transf.position.x, 0, transf.position.z);
        Quaternion rot = Quaternion.LookRotation(dir);
        transf.rotation = Quaternion.Lerp(transf.rotation, rot, 5f * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col) //deteccion de poder contra el enemigo
    {
        if (col.CompareTag("Player"))
        {
            // Never cleared, so detection is permanent after first contact.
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
