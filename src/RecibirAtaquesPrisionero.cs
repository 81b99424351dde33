/*
 * Handles health and death for the prisoner enemy. Start fills empty references from this object,
 * its second child and its sixth child. takeDamage subtracts damage and alerts the AI. Above 0
 * health it plays a hit effect, and crossing 70, 40 and 10 in that order each plays the
 * RecibirAtaque animation and a hurt sound once. At 0 or below the death sequence runs once, and
 * checkDead fires Morir again after 0.3 s and disables the component 0.3 s after that.
 * explotarEnemigo hides the body, shadow and hand mesh and turns a camera effect on for 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecibirAtaquesPrisionero : DamageManager
{
    [SerializeField] private PrisioneroIA prisioneroIA;
    [SerializeField] private Rigidbody rbody;
    [SerializeField] private EfectosBoss efectos;
    [SerializeField] private sonidos sonidosBoss;
    private Animator animCopia;
    [SerializeField] private Collider[] collidersCuerpo;
    [SerializeField] private Renderer desvanecer;
    [SerializeField] private SkinnedMeshRenderer referenciaVisual;
    [SerializeField] private MeshRenderer sombra;
    [SerializeField] private EnemyManager manager;
    private EventosMapa eventosMapa;

    public GameObject explosionEnemigo;
    public Transform luzExplosion;

    public int vida = 100;

    bool muerto;
    bool setenta;
    bool cuarenta;
    bool diez;

    void Start()
    {
        if (prisioneroIA == null)
        {
            prisioneroIA = GetComponent<PrisioneroIA>();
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
            // Child index 5 is taken as the shadow mesh.
            sombra = transform.GetChild(5).GetComponent<MeshRenderer>();
        }
    }

    public override void takeDamage(int damage, Vector3 posicion, bool explosion)
    {
        vida -= damage;
        prisioneroIA.detectarJugador = true;
        if (vida > 0)
        {
            efectos.particulas[0].transform.position = posicion;
            efectos.activarEfecto(0);         
            // One large hit can cross several thresholds in a single call. From 100, a 65 hit
            // leaves 35, so both setenta and cuarenta fire and the trigger and sound play twice.
            if(vida <= 70 && !setenta)
            {
                setenta = true;
                prisioneroIA.anim.SetTrigger("RecibirAtaque");
                sonidosBoss.reproducirSonido("PrisionerGetDamage");
            }
            // Requires setenta, so the 40 reaction can never come before the 70 one.
            if (vida <= 40 && setenta && !cuarenta)
            {
                cuarenta = true;
                prisioneroIA.anim.SetTrigger("RecibirAtaque");
                sonidosBoss.reproducirSonido("PrisionerGetDamage");
            }
            if (vida <= 10 && setenta && cuarenta && !diez)
            {
                diez = true;
                prisioneroIA.anim.SetTrigger("RecibirAtaque");
                sonidosBoss.reproducirSonido("PrisionerGetDamage");
            }
        }
        else if (!muerto)
        {
            // Set before the rest of the block, so later hits, which still lower vida, skip the
            // death sequence.
            muerto = true;
            if (!explosion)
            {
                sonidosBoss.reproducirSonido("PrisionerDie");
            }
            prisioneroIA.anim.SetTrigger("Morir");
            // checkDead uses this stored animator to fire Morir again 0.3 s later, after
            // prisioneroIA has been disabled.
            animCopia = prisioneroIA.anim;
            rbody.isKinematic = true;
            for (int i = 0; i < collidersCuerpo.Length; i++)
            {
                collidersCuerpo[i].enabled = false;
            }
            manager.checkEnemyDead();
            prisioneroIA.agent.enabled = false;
            prisioneroIA.enabled = false;
            StartCoroutine(checkDead());
        }        
    }

    IEnumerator checkDead()
    {
        yield return new WaitForSeconds(0.3f);
        animCopia.SetTrigger("Morir");
        yield return new WaitForSeconds(0.3f);
        // The component is disabled 0.6 s after death; takeDamage can still be called, but muerto
        // blocks the death block.
        this.enabled = false;
    }

    public override void explotarEnemigo()
    {
        StartCoroutine(yieldExplotarEnemigo());
        sonidosBoss.reproducirSonido("GoreMonstruos");
        StartCoroutine(playBoomEffect());
    }

    IEnumerator yieldExplotarEnemigo()
    {
        yield return new WaitForSeconds(0.3f);
        explosionEnemigo.SetActive(true);
        referenciaVisual.enabled = false;
        sombra.enabled = false;
        // The hand mesh is reached through prisioneroIA.colManos, which must have a MeshRenderer.
        prisioneroIA.colManos.GetComponent<MeshRenderer>().enabled = false;
        luzExplosion.parent = efectos.particulas[2].transform;
    }

    IEnumerator playBoomEffect()
    {
        eventosMapa.setCamEffect(1, 1, true);
        yield return new WaitForSeconds(1.0f);
        eventosMapa.setCamEffect(1, 1, false);
    }

    public override void playerDetected()
    {
        prisioneroIA.detectarJugador = true;
    }
}
