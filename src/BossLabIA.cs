using System.Collections;
using UnityEngine;

/// <summary>
/// Lab boss: from the moment it is switched on (EventoBatallaBoss) it turns to the player and walks
/// straight at them (no NavMeshAgent), attacking in reach on a cooldown. While
/// estadoCaminarEnemigos is set it walks but does not attack.
/// </summary>
public class BossLabIA : MonoBehaviour
{
    public Transform edward;
    public Transform transf;
    Vector3 dir = Vector3.zero;
    public Animator anim;
    private movAnimRbdy movimientosPj;
    public bool atacando;
    public BoxCollider colManos;
    public float velocidad = 1.5f;
    public float distanciaAtaque = 2.5f;
    bool puedeAtacar = true;

    void Start()
    {
        edward = GameObject.FindGameObjectWithTag("Player").transform; //el objetivo del enemigo va a ser el jugador
        if (transf == null)
        {
            transf = GetComponent<Transform>();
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
            dir = new Vector3(edward.position.x, 0, edward.position.z) - new Vector3(transf.position.x, 0, transf.position.z);
            bool activo = !movimientosPj.pausarEnemigos;
            bool caminar = activo && !atacando && dir.magnitude > distanciaAtaque;

            if (activo && !atacando && dir != Vector3.zero)
            {
                transf.rotation = Quaternion.Lerp(transf.rotation, Quaternion.LookRotation(dir), 5f * Time.deltaTime);
            }
            if (caminar)
            {
                transf.position += dir.normalized * velocidad * Time.deltaTime;
            }
            anim.SetFloat("velocidad", caminar ? velocidad * velocidad : 0f);

            if (activo && !movimientosPj.muerto && !movimientosPj.estadoCaminarEnemigos && dir.magnitude <= distanciaAtaque && puedeAtacar)
            {
                puedeAtacar = false;
                StartCoroutine(ataque());
            }
        }
    }

    /// <summary>
    /// Hitbox on for 1.5 s, then 2.5 s of cooldown.
    /// </summary>
    IEnumerator ataque()
    {
        anim.SetTrigger("atacar");
        atacando = true;
        colManos.enabled = true;
        yield return new WaitForSeconds(1.5f);
        colManos.enabled = false;
        atacando = false;
        yield return new WaitForSeconds(2.5f);
        puedeAtacar = true;
    }
}
