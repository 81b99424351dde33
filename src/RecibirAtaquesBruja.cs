/*
 * Handles the witch taking hits. Every hit sets the AI's detectarJugador, and health crossing 70,
 * 40 and 10 plays a hurt animation and sound once each. Reaching zero plays the death, turns off
 * the body colliders and the AI, and reports to the enemy manager. It then starts a fade that ends
 * by destroying the object. explotarEnemigo and the explosion flag do nothing for this enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecibirAtaquesBruja : DamageManager
{
    private bool muerto;
    public int vida = 100;
    private bool setenta;
    private bool cuarenta;
    private bool diez;
    [SerializeField]
    private BrujaIA brujaIA;
    [SerializeField]
    private EfectosBoss efectos;
    [SerializeField]
    private sonidos sonidos;
    [SerializeField]
    private Collider[] collidersCuerpo;
    [SerializeField]
    private Renderer desvanecer;
    [SerializeField]
    private SkinnedMeshRenderer referenciaVisual;
    [SerializeField]
    private EnemyManager manager;

    // Start is called before the first frame update
    void Start()
    {
        if (brujaIA == null)
        {
            brujaIA = GetComponent<BrujaIA>();
        }
        if (efectos == null)
        {
            efectos = GetComponent<EfectosBoss>();
        }
        if (sonidos == null)
        {
            sonidos = GetComponent<sonidos>();
        }
        if (desvanecer == null)
        {
            // When nothing is assigned, the fading renderer comes from the second child, and the
            // visual reference is the skinned renderer on that same child.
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
        vida -= damage; //signo resta el damage al enemigo
        brujaIA.detectarJugador = true;
        if (vida > 0)
        { //condicion por si la vida del enemigo es mayor a cero, para desaparecer en el momento en que la vida es menor a cero
            // These thresholds are absolute numbers, not fractions of the starting health; they
            // match 70%, 40% and 10% only when vida starts at 100.
            if (vida <= 70 && !setenta)
            {
                setenta = true;
                brujaIA.anim.SetTrigger("RecibirAtaque");
                sonidos.reproducirSonido("WitchGetDamage");
            }
            if (vida <= 40 && setenta && !cuarenta)
            {
                cuarenta = true;
                brujaIA.anim.SetTrigger("RecibirAtaque");
                sonidos.reproducirSonido("WitchGetDamage");
            }
            if (vida <= 10 && setenta && cuarenta && !diez)
            {
                diez = true;
                brujaIA.anim.SetTrigger("RecibirAtaque");
                sonidos.reproducirSonido("WitchGetDamage");
            }
        }
        else if (!muerto)
        {
            brujaIA.anim.SetTrigger("Morir");
            sonidos.reproducirSonido("WitchDie");
            for (int i = 0; i < collidersCuerpo.Length; i++)
            {
                collidersCuerpo[i].enabled = false;
            }
            brujaIA.enabled = false;
            manager.checkEnemyDead();
            // Coroutines keep running after this.enabled is set to false below, so the fade still
            // completes.
            StartCoroutine(onDeadEffect());
            muerto = true;
            this.enabled = false;
        }
    }

    /// <summary>
    /// After 0.6s it plays effect 0. It then darkens the material by 0.05 per channel every 0.05s
    /// until red reaches 0, which takes 20 steps (about 1s) when starting from white. The Color
    /// constructor used here sets alpha to 1. It hides the mesh 1.3s later and destroys the whole
    /// GameObject after another 1s.
    /// </summary>
    IEnumerator onDeadEffect()
    {
        yield return new WaitForSeconds(0.6f);
        efectos.activarEfecto(0);
        while (true)
        {
            if (desvanecer.material.color.r <= 0.0f)
            {
                break;
            }
            desvanecer.material.color = new Color(desvanecer.material.color.r - 0.05f, desvanecer.material.color.g - 0.05f, desvanecer.material.color.b - 0.05f);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1.3f);
        referenciaVisual.enabled = false;
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }

    public override void explotarEnemigo()
    {
    }

    public override void playerDetected()
    {
        brujaIA.detectarJugador = true;
    }
}
