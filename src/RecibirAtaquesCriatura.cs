/*
 * Handles hits on the creature. Each hit sets the AI's detectarJugador, and each hit it survives
 * shows a particle; the first time health crosses 70, 40 and 10, it also plays a hurt animation
 * and sound. Reaching zero triggers the death animation, makes the body kinematic and disables its
 * colliders, the NavMeshAgent and the AI, then reports to the enemy manager. checkDead then fires
 * the death trigger again and disables this component. explotarEnemigo hides the mesh and shadow
 * behind an explosion object and shakes the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecibirAtaquesCriatura : DamageManager
{
    private bool muerto;
    public int vida = 100;
    private bool setenta;
    private bool cuarenta;
    private bool diez;
    [SerializeField]
    private CriaturaIA criaturaIA;
    [SerializeField]
    private Rigidbody rbody;
    [SerializeField]
    private EfectosBoss efectos;
    [SerializeField]
    private sonidos sonidosBoss;
    private Animator animCopia;
    [SerializeField]
    private Collider[] collidersCuerpo;
    [SerializeField]
    private Renderer desvanecer;
    [SerializeField]
    private SkinnedMeshRenderer referenciaVisual;
    [SerializeField]
    private MeshRenderer sombra;
    [SerializeField]
    private EnemyManager manager;
    private EventosMapa eventosMapa;
    public GameObject explosionEnemigo;
    public Transform luzExplosion;

    void Start()
    {
        if (criaturaIA == null)
        {
            criaturaIA = GetComponent<CriaturaIA>();
        }
        if (rbody == null)
        {
            rbody = GetComponent<Rigidbody>();
        }
        if (efectos == null)
        {
            efectos = GetComponent<EfectosBoss>();
        }
        if (sonidosBoss == null)
        {
            sonidosBoss = GetComponent<sonidos>();
        }
        eventosMapa = FindObjectOfType<EventosMapa>();
        if (desvanecer == null)
        {
            desvanecer = transform.GetChild(1).GetComponent<Renderer>();
        }
        if (referenciaVisual == null)
        {
            referenciaVisual = desvanecer.GetComponent<SkinnedMeshRenderer>();
        }
        if (manager == null)
        {
            manager = GetComponent<EnemyManager>();
        }
        if (sombra == null)
        {
            // The shadow renderer defaults to the sixth child, so the prefab's child order
            // matters.
            sombra = transform.GetChild(5).GetComponent<MeshRenderer>();
        }
    }


    public override void takeDamage(int damage, Vector3 posicion, bool explosion)
    {
        vida -= damage; //signo resta el damage al enemigo
        // This is set before the health check, so even the killing hit reaches the AI.
        criaturaIA.detectarJugador = true;
        if (vida > 0)
        { //condicion por si la vida del enemigo es mayor a cero, para desaparecer en el momento en que la vida es menor a cero
            efectos.particulas[0].transform.position = posicion;
            efectos.activarEfecto(0);
            // These are absolute thresholds; with the default vida of 100 they sit at 70%, 40% and
            // 10%.
            if (vida <= 70 && !setenta)
            {
                setenta = true;
                criaturaIA.anim.SetTrigger("RecibirAtaque");
                sonidosBoss.reproducirSonido("CreatureGetDamage");
            }
            if (vida <= 40 && setenta && !cuarenta)
            {
                cuarenta = true;
                criaturaIA.anim.SetTrigger("RecibirAtaque");
                sonidosBoss.reproducirSonido("CreatureGetDamage");

            }
            if (vida <= 10 && setenta && cuarenta && !diez)
            {
                diez = true;
                criaturaIA.anim.SetTrigger("RecibirAtaque");
                sonidosBoss.reproducirSonido("CreatureGetDamage");
            }
        }
        else if (!muerto)
        {

            muerto = true;
            if (!explosion)
            {
                sonidosBoss.reproducirSonido("CreatureDie");
            }
            criaturaIA.anim.SetTrigger("Morir");
            // animCopia keeps the animator reference for checkDead, which runs after the AI
            // component has been disabled.
            animCopia = criaturaIA.anim;
            rbody.isKinematic = true;
            for (int i = 0; i < collidersCuerpo.Length; i++)
            {
                collidersCuerpo[i].enabled = false;
            }
            manager.checkEnemyDead();
            criaturaIA.agent.enabled = false;
            criaturaIA.enabled = false;
            // checkDead switches this.enabled off 0.6s later instead of doing it here.
            StartCoroutine(checkDead());
        }
    }

    /// <summary>
    /// Fires Morir a second time 0.3s after the first trigger, then disables this component after
    /// another 0.3s.
    /// </summary>
    IEnumerator checkDead()
    {
        yield return new WaitForSeconds(0.3f);
        animCopia.SetTrigger("Morir");
        yield return new WaitForSeconds(0.3f);
        this.enabled = false;
    }

    public override void explotarEnemigo()
    {
        StartCoroutine(yieldExplotarEnemigo());
        sonidosBoss.reproducirSonido("GoreMonstruos");
        StartCoroutine(playBoomEffect());
    }

    /// <summary>
    /// The mesh and shadow are hidden and the explosion object stays active; nothing here restores
    /// them or moves the light back.
    /// </summary>
    IEnumerator yieldExplotarEnemigo()
    {
        yield return new WaitForSeconds(0.1f);
        explosionEnemigo.SetActive(true);
        referenciaVisual.enabled = false;
        sombra.enabled = false;
        luzExplosion.parent = efectos.particulas[2].transform;
    }
    IEnumerator playBoomEffect()
    {
        // Camera effect 1 is switched on for 1s and then off.
        eventosMapa.setCamEffect(1, 1, true);
        yield return new WaitForSeconds(1f);
        eventosMapa.setCamEffect(1, 1, false);
    }

    public override void playerDetected()
    {
        criaturaIA.detectarJugador = true;
    }
}
