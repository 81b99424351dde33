using System.Collections;
using UnityEngine;

/// <summary>
/// Witch: once she detects the player she turns to them and walks straight at them (she has no
/// NavMeshAgent), attacking in reach on a cooldown. While estadoCaminarEnemigos is set she walks
/// but does not attack.
/// </summary>
public class BrujaIA : MonoBehaviour
{
    public Transform edward;
    public Transform transf;
    Vector3 dir = Vector3.zero;
    public Animator anim;
    private movAnimRbdy movimientosPj;
    public bool atacando;
    public bool detectarJugador;
    public BoxCollider colManos;
    public float velocidad = 1.5f;
    public float distanciaAtaque = 1.8f;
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
            bool activa = detectarJugador && !movimientosPj.pausarEnemigos;
            bool caminar = activa && !atacando && dir.magnitude > distanciaAtaque;

            if (activa && !atacando && dir != Vector3.zero)
            {
                transf.rotation = Quaternion.Lerp(transf.rotation, Quaternion.LookRotation(dir), 5f * Time.deltaTime);
            }
            if (caminar)
            {
                transf.position += dir.normalized * velocidad * Time.deltaTime;
            }
            anim.SetFloat("Velocidad", caminar ? velocidad * velocidad : 0f);

            if (activa && !movimientosPj.muerto && !movimientosPj.estadoCaminarEnemigos && dir.magnitude <= distanciaAtaque && puedeAtacar)
            {
                puedeAtacar = false;
                StartCoroutine(ataque());
            }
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

    void OnTriggerEnter(Collider col) //deteccion del jugador
    {
        if (col.CompareTag("Player"))
        {
            detectarJugador = true;
        }
    }
}
