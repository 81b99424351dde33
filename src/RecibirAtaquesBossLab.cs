/*
 * Handles health and death for the lab boss. Each hit it survives shows a particle at the contact
 * point, and the first time health drops to 70%, 40% and 10% of its starting value it plays a hurt
 * sound, with no knockdown. Reaching zero plays the scene music and the death animation, stops
 * physics and the body colliders, reports to the enemy manager and disables the AI.
 * explotarEnemigo shows the explosion and shakes the camera through two parallel coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecibirAtaquesBossLab : DamageManager
{
    private bool muerto;
    public int vida = 100;
    private bool setenta;
    private bool cuarenta;
    private bool diez;
    private int vidaInicial;
    [SerializeField]
    private BossLabIA bossLabIA;
    [SerializeField]
    private Rigidbody rbody;
    [SerializeField]
    private EfectosBoss efectos;
    [SerializeField]
    private sonidos sonidosBoss;
    private EventosMapa eventosMapa;
    [SerializeField]
    private EnemyManager manager;
    [SerializeField]
    private Collider[] collidersCuerpo;
    [SerializeField]
    private Transform luzExplosion;
    [SerializeField]
    private GameObject explosionEnemigo;
    [SerializeField]
    private GestorEscena ge;

    // Start is called before the first frame update
    void Start()
    {
        if (bossLabIA == null)
        {
            bossLabIA = GetComponent<BossLabIA>();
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
        if (manager == null)
        {
            manager = GetComponent<EnemyManager>();
        }
        vidaInicial = vida;
    }


    public override void takeDamage(int damage, Vector3 posicion, bool explosion)
    {
        vida -= damage; //signo resta el damage al enemigo
        if (vida > 0)
        { //condicion por si la vida del enemigo es mayor a cero, para desaparecer en el momento en que la vida es menor a cero
            efectos.particulas[0].transform.position = posicion;
            efectos.activarEfecto(0);
            // The flags make each threshold fire once and in order. A hit that drops health from
            // above 70% to 35% sets setenta and then cuarenta in the same call, so the sound plays
            // twice.
            if (vida <= vidaInicial * 0.7f && !setenta)
            {
                setenta = true;
                sonidosBoss.reproducirSonido("BossLabGetDamage");
            }
            if (vida <= vidaInicial * 0.4f && setenta && !cuarenta)
            {
                cuarenta = true;
                sonidosBoss.reproducirSonido("BossLabGetDamage");

            }
            if (vida <= vidaInicial * 0.1f && setenta && cuarenta && !diez)
            {
                diez = true;
                sonidosBoss.reproducirSonido("BossLabGetDamage");
            }
        }
        else if (!muerto)
        {

            // muerto is set first, so a later hit that finds vida still at or below zero skips
            // this branch.
            muerto = true;
            ge.ga.PlaySceneMusic();
            // The death sound is skipped when the killing hit was an explosion.
            if (!explosion)
            {
                sonidosBoss.reproducirSonido("BossLabMorir");
            }
            bossLabIA.anim.SetTrigger("morir");
            // Making the rigidbody kinematic stops gravity and forces from moving the body once
            // its colliders are off.
            rbody.isKinematic = true;
            for (int i = 0; i < collidersCuerpo.Length; i++)
            {
                collidersCuerpo[i].enabled = false;
            }
            manager.checkEnemyDead();
            bossLabIA.enabled = false;
            this.enabled = false;
        }
    }

    public override void explotarEnemigo()
    {
        StartCoroutine(yieldExplotarEnemigo());
        StartCoroutine(playBoomEffect());
    }

    /// <summary>
    /// While the explosion is shown, the light is parented to the third particle's transform; after
    /// 2s it is returned under the explosion object.
    /// </summary>
    IEnumerator yieldExplotarEnemigo()
    {
        yield return new WaitForSeconds(0.1f);
        explosionEnemigo.SetActive(true);
        luzExplosion.parent = efectos.particulas[2].transform;
        yield return new WaitForSeconds(2f);
        explosionEnemigo.SetActive(false);
        luzExplosion.parent = explosionEnemigo.transform;
    }
    IEnumerator playBoomEffect()
    {
        eventosMapa.setCamEffect(1, 1, true); // al hacer true el cambio de efecto, en este caso shake, le estas indicando que se active el primer slot de efecto, en este caso la sacudida
        yield return new WaitForSeconds(1f);
        eventosMapa.setCamEffect(1, 1, false);
    }

    public override void playerDetected()
    {
    }
}
