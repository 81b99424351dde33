/*
 * Handles health and death for the dog enemy. Start fills any reference left empty in the
 * inspector from this object or its second child. takeDamage subtracts damage and alerts the AI.
 * While health stays above 0 it plays a hit effect at the impact point and latches the 70, 40 and
 * 10 thresholds; at 0 or below it runs the death sequence once. explotarEnemigo is a separate path
 * that shows the explosion object and turns a camera effect on for 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecibirAtaquesPerro : DamageManager
{
    [SerializeField] private PerroIA perroIA;
    [SerializeField] private Rigidbody rbody;
    [SerializeField] private EfectosBoss efectos;
    [SerializeField] private sonidos sonidos;
    [SerializeField] private Collider[] collidersCuerpo;
    [SerializeField] private Renderer desvanecer;
    [SerializeField] private SkinnedMeshRenderer referenciaVisual;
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
        if (perroIA == null)
        {
            perroIA = GetComponent<PerroIA>();
        }
        if (rbody == null)
        {
            rbody = GetComponent<Rigidbody>();
        }
        if (efectos == null)
        {
            efectos = GetComponent<EfectosBoss>();
        }
        if (this.sonidos == null)
        {
            sonidos = GetComponent<sonidos>();
        }
        eventosMapa = FindObjectOfType<EventosMapa>();
        if (desvanecer == null)
        {
            // Child index 1 is taken as the body Renderer, and referenciaVisual is then read from
            // that same object.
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
    }

    public override void takeDamage(int damage, Vector3 posicion, bool explosion)
    {
        // Example: from 100, a 35 hit leaves 65, which sets setenta; a later 30 hit leaves 35,
        // which sets cuarenta.
        vida -= damage;
        perroIA.detectarJugador = true;
        if (vida > 0)
        {
            efectos.particulas[0].transform.position = posicion;
            efectos.activarEfecto(0);
            if (vida <= 70 && !setenta)
            {
                setenta = true;
            }
            if (vida <= 40 && setenta && !cuarenta)
            {
                cuarenta = true;
            }
            if (vida <= 10 && setenta && cuarenta && !diez)
            {
                diez = true;
            }
        }
        else if (!muerto)
        {
            // The DogDie sound is skipped when the killing hit was flagged as an explosion.
            if (!explosion)
            {
                this.sonidos.reproducirSonido("DogDie");
            }
            perroIA.anim.SetTrigger("Morir");
            rbody.isKinematic = true;
            for (int i = 0; i < collidersCuerpo.Length; i++)
            {
                collidersCuerpo[i].enabled = false;
            }
            perroIA.enabled = false;
            muerto = true;
            manager.checkEnemyDead();
            perroIA.agent.enabled = false;
            enabled = false;
        }
    }

    public override void explotarEnemigo()
    {
        StartCoroutine(yieldExplotarEnemigo());
        this.sonidos.reproducirSonido("GoreMonstruos");
        StartCoroutine(playBoomEffect());
    }

    IEnumerator yieldExplotarEnemigo()
    {
        yield return new WaitForSeconds(0.3f);
        explosionEnemigo.SetActive(true);
        referenciaVisual.enabled = false;
        // Reparenting the light makes it follow the particle effect at index 2.
        luzExplosion.parent = efectos.particulas[2].transform;
    }

    IEnumerator playBoomEffect()
    {
        // The effect is switched on with these arguments and switched off with the same ones one
        // second later.
        eventosMapa.setCamEffect(1, 1, true);
        yield return new WaitForSeconds(1.0f);
        eventosMapa.setCamEffect(1, 1, false);
    }

    public override void playerDetected()
    {
        perroIA.detectarJugador = true;
    }
}
