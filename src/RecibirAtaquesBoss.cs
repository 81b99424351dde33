/*
 * Tracks the boss's health and turns hits into reactions. takeDamage subtracts the damage and
 * knocks the boss down at 70%, 40% and 10% of its starting health. At zero it plays the death,
 * shuts off the AI and its agent, and drops the next item from the persistent list. The knockdown
 * coroutine works through shared BossIA state (doblegado, enEspera, agent.isStopped) and shrinks
 * the capsule while the boss is down. Start must run before the first hit, because it caches the
 * capsule size and the starting health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecibirAtaquesBoss : DamageManager
{
    public bool finalFight;
    [SerializeField]
    private AccionesInventario[] itemsDrop;
    private bool muerto;
    public int vida = 100;
    private bool setenta;
    private bool cuarenta;
    private bool diez;
    [SerializeField]
    private CapsuleCollider capsulaCol;
    private float alturaIniCapsula;
    private Vector3 centerIniCapsula;
    /// <summary>
    /// Starting health, cached in Start; the thresholds are fractions of it, so with vida 100 the
    /// knockdowns come at 70, 40 and 10.
    /// </summary>
    private int vidaInicial;
    [SerializeField]
    private BossIA bossIA;
    [SerializeField]
    private EfectosBoss efectos;
    [SerializeField]
    private sonidos sonidosBoss;
    private EventosMapa eventosMapa;
    [SerializeField]
    private Transform luzExplosion;
    [SerializeField]
    private GameObject explosionEnemigo;

    // Start is called before the first frame update
    void Start()
    {
        if (bossIA == null)
        {
            bossIA = GetComponent<BossIA>();
        }
        if (efectos == null)
        {
            efectos = GetComponent<EfectosBoss>();
        }
        if (sonidosBoss == null)
        {
            sonidosBoss = GetComponent<sonidos>();
        }
        if (capsulaCol == null)
        {
            capsulaCol = GetComponent<CapsuleCollider>();
        }
        eventosMapa = FindObjectOfType<EventosMapa>();
        alturaIniCapsula = capsulaCol.height;
        centerIniCapsula = capsulaCol.center;
        vidaInicial = vida;
    }


    public override void takeDamage(int damage, Vector3 posicion, bool explosion)
    {
        vida -= damage; //signo resta el damage al enemigo
        if (vida > 0)
        { //condicion por si la vida del enemigo es mayor a cero, para desaparecer en el momento en que la vida es menor a cero

            // StartCoroutine runs derribado up to its first yield at once, so doblegado is already
            // true when the next check runs. A single hit from 100 to 35 therefore sets both
            // setenta and cuarenta but knocks the boss down only once.
            if (vida <= vidaInicial * 0.7f && !setenta)
            {
                setenta = true;
                if (!bossIA.doblegado)
                {
                    StartCoroutine(derribado());
                }
            }
            if (vida <= vidaInicial * 0.4f && setenta && !cuarenta)
            {
                cuarenta = true;
                if (!bossIA.doblegado)
                {
                    StartCoroutine(derribado());
                }
            }
            if (vida <= vidaInicial * 0.1f && setenta && cuarenta && !diez)
            {
                diez = true;
                if (!bossIA.doblegado)
                {
                    StartCoroutine(derribado());
                }
            }
            // The integer Random.Range excludes its top value, so this yields 1 to 100 and the
            // hurt sound plays on 60 of the 100 values.
            int rand = Random.Range(1, 101);
            if (rand > 40)
            {
                sonidosBoss.reproducirSonido("RecibirDanoBoss");
            }
            // In the final fight, dropping to 200 or below refills health to 1000 and hands over
            // to the final cinematic, which is wired with components taken from the player object.
            if(finalFight && vida <= 200)
            {
                vidaInicial = 1000;
                vida = 1000;
                FinalCinematic finalCinematic = FindObjectOfType<FinalCinematic>();
                finalCinematic.personajeTemp = bossIA.edward.GetComponent<EventosMapa>();
                finalCinematic.fades = bossIA.edward.GetComponent<BtnInteraccionAcciones>();
                finalCinematic.activarEvento();
            }
            efectos.particulas[0].transform.position = posicion;
            efectos.activarEfecto(0);
        }
        else if (!muerto)
        {
            // Only the first hit that takes vida to zero or below gets here. muerto keeps later
            // hits out, since disabling this component does not stop other code from calling
            // takeDamage.
            bossIA.gestorAudios.PlaySceneMusic();
            bossIA.anim.SetTrigger("morir");
            sonidosBoss.reproducirSonido("DerribarBoss");
            capsulaCol.enabled = false;
            bossIA.enabled = false;
            // BossIA steers the agent only while enabled; left on, the agent would carry the body on
            // to the player's last position.
            bossIA.agent.enabled = false;
            muerto = true;
            ControlPersistencia.controlPersistencia.probInvocacionBoss = 10;
            // indexBossItemDrop lives in the persistent controller, so each boss death drops the
            // next item in the list, 2.7 units above the body. Once the index reaches the list
            // length, nothing more drops.
            if (ControlPersistencia.controlPersistencia.indexBossItemDrop < itemsDrop.Length)
            {
                AccionesInventario itemDrop = Instantiate(itemsDrop[ControlPersistencia.controlPersistencia.indexBossItemDrop], transform.position + Vector3.up * 2.7f, Quaternion.identity);
                itemDrop.bossDrop();
                ControlPersistencia.controlPersistencia.indexBossItemDrop++;
            }
            this.enabled = false;
        }
    }

    /// <summary>
    /// Stops the agent and flags the AI, then after 1s halves the capsule and lowers its center by
    /// half the new height. For example, height 4 with center y 2 becomes height 2 with center y 1,
    /// and x and z go to 0. It restores the stored size 2.4s later and lets the boss move again
    /// after another 2s.
    /// </summary>
    IEnumerator derribado()
    {
        sonidosBoss.reproducirSonido("DerribarBoss");
        bossIA.doblegado = true;
        bossIA.agent.isStopped = true;
        bossIA.anim.SetTrigger("doblegar");
        bossIA.enEspera = true;
        yield return new WaitForSeconds(1f);
        capsulaCol.height /= 2;
        capsulaCol.center = new Vector3(0, capsulaCol.center.y - capsulaCol.height / 2, 0);
        yield return new WaitForSeconds(2.4f);
        capsulaCol.height = alturaIniCapsula;
        capsulaCol.center = centerIniCapsula;
        yield return new WaitForSeconds(2f);
        bossIA.enEspera = false;
        bossIA.agent.isStopped = false;
        bossIA.doblegado = false;
    }

    public override void explotarEnemigo()
    {
        StartCoroutine(yieldExplotarEnemigo());
        StartCoroutine(playBoomEffect());
    }

    /// <summary>
    /// While the explosion shows, the light is parented to the third particle effect; after 2s it
    /// goes back under the explosion object.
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
