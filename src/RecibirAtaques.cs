/*
 * Applies damage to the player character through two entry points. estrangulando works in two
 * phases: with primeraAccion true it sets up the grab, and later calls deal damage. recibirAtaque
 * deals one hit and its effects. Both subtract from movimientos.vida, shrink the health bar and
 * store the new value in ControlPersistencia. When health reaches zero or below, both lock the
 * character and start playDeadEfect, which ends by calling GestorEscena.gameOver. Start fills
 * every reference, so it must run before any hit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RecibirAtaques : MonoBehaviour
{
    private movAnimRbdy movimientos;
    public UpdateHealthBar barraVida;
    private sonidos soundsComponent;
    private EventosMapa eventosMapa;
    private ParticleSystem particulas;
    private Canvas canvasMuertePj;
    private Animator animEfectoMuerte;
    private CapsuleCollider collider;


    private void Start()
    {
        movimientos = GetComponent<movAnimRbdy>();
        eventosMapa = GetComponent<EventosMapa>();
        particulas = GetComponentInChildren<ParticleSystem>();
        // Transform.Find looks for a child named CanvasMuertePersonaje under allCanvas; if none
        // exists, it returns null and the GetComponent call throws.
        canvasMuertePj = GetComponent<BtnInteraccionAcciones>().allCanvas.transform.Find("CanvasMuertePersonaje").
            GetComponent<Canvas>();
        animEfectoMuerte = canvasMuertePj.GetComponentInChildren<Animator>();
        soundsComponent = GetComponent<sonidos>();
        collider = GetComponent<CapsuleCollider>();
        // The bar is filled half a second after Start, using movimientos.vida as it stands at that
        // moment.
        StartCoroutine(startHealthBar());
    }

    IEnumerator startHealthBar()
    {
        yield return new WaitForSeconds(0.5f);
        barraVida.startBar(movimientos.vida);
    }


    /// <summary>
    /// With primeraAccion true, no health is lost. Every call with false deals damage, without the
    /// getHit trigger or the camera hit effect used by recibirAtaque.
    /// </summary>
    public void estrangulando(bool primeraAccion, int damage)
    {
        if (primeraAccion)
        {
            BtnInteraccionAcciones botonInteraccion = GetComponent<BtnInteraccionAcciones>();
            if (botonInteraccion.botonInteraccion.enabled)
            {
                botonInteraccion.botonInteraccion.enabled = false;
            }

            movimientos.restringirAcciones = true;
            eventosMapa.deshabilitarEnemigos(true);
            movimientos.anim.SetTrigger("estrangulando");
            soundsComponent.sonidosBatalla(1);

            // Leaving aim mode clears the animator flag and hides the fire button, ammo text and
            // sight together.
            if (movimientos.apuntando)
            {
                movimientos.apuntando = false;
                movimientos.anim.SetBool("apuntando", false);
                movimientos.botonDisparar.enabled = false;
                movimientos.textoMunicion.enabled = false;
                movimientos.crossbowSight.enabled = false;
            }

            if (movimientos.emp.empujando)
            {
                movimientos.emp.push();
            }
        }
        else
        {
            movimientos.vida -= damage;
            barraVida.updateHealthBar(damage);
            ControlPersistencia.controlPersistencia.vidaPersonaje = movimientos.vida;
            particulas.Play();
            soundsComponent.reproducirSonido("RecibirGolpe");
            soundsComponent.sonidosBatalla(0);

            // Example: vida 10 and damage 15 give -5, which triggers the death sequence. The
            // movement component is disabled last, after its fields are set.
            if (movimientos.vida <= 0)
            {
                movimientos.muerto = true;
                movimientos.anim.SetBool("muerto", true);
                movimientos.velocidad = 0;
                eventosMapa.deshabilitarInterfazPj(true);
                eventosMapa.deshabilitarEnemigos(true);
                movimientos.rbody.isKinematic = true;
                collider.enabled = false;
                StartCoroutine(playDeadEfect());
                soundsComponent.sonidosBatalla(3);
                movimientos.enabled = false;
            }
        }

    }

    /// <summary>
    /// tipoMuerte 0 adds hit particles, the hit sound and a 0.7 second reaction; any other value
    /// skips them. Damage, the animation trigger and the camera effect apply in every case.
    /// </summary>
    public void recibirAtaque(int damage, int tipoMuerte)
    {
        if (movimientos.apuntando)
        {
            movimientos.apuntando = false;
            movimientos.anim.SetBool("apuntando", false);
            movimientos.botonDisparar.enabled = false;
            movimientos.textoMunicion.enabled = false;
            movimientos.crossbowSight.enabled = false;
        }

        if (movimientos.emp.empujando)
        {
            movimientos.emp.push();
        }


        movimientos.vida -= damage;
        movimientos.anim.SetTrigger("getHit");
        StartCoroutine(playHitEffect());
        barraVida.updateHealthBar(damage);
        ControlPersistencia.controlPersistencia.vidaPersonaje = movimientos.vida;

        if (tipoMuerte==0)
        {
            particulas.Play();
            soundsComponent.reproducirSonido("RecibirGolpe");
        }

        if (movimientos.vida <= 0)
        {
            movimientos.muerto = true;
            movimientos.anim.SetTrigger("morir");
            movimientos.anim.SetBool("muerto", true);
            movimientos.velocidad = 0;
            // Horizontal velocity is zeroed and vertical velocity is kept before the body becomes
            // kinematic.
            movimientos.rbody.velocity = new Vector3(0, movimientos.rbody.velocity.y, 0);
            movimientos.rbody.isKinematic = true;
            collider.enabled = false;
            eventosMapa.deshabilitarInterfazPj(true);
            eventosMapa.deshabilitarEnemigos(true);
            StartCoroutine(playDeadEfect());
            soundsComponent.sonidosBatalla(3);
            movimientos.enabled = false;
        }
        else 
        {
            if (tipoMuerte == 0) 
            {
                StartCoroutine(golpeReaccion());
            }
        }

    }



    /// <summary>
    /// Each hit starts its own coroutine. With two hits 0.5 seconds apart, the first coroutine
    /// clears atkReaccion 0.2 seconds after the second hit.
    /// </summary>
    IEnumerator golpeReaccion()
    {
        movimientos.atkReaccion = true;
        yield return new WaitForSeconds(0.7f);
        movimientos.atkReaccion = false;
    }


    /// <summary>
    /// Timeline: after 1 second, the death sound plays and the camera moves; 2.5 seconds later, the
    /// canvas effect shows; 6 seconds after that, gameOver runs, 9.5 seconds in total.
    /// </summary>
    IEnumerator playDeadEfect()
    {
        yield return new WaitForSeconds(1.0f);
        soundsComponent.reproducirSonido("YouDie");
        movimientos.camaraScript.administrarEventoCam(movimientos.transf.position, false);
        yield return new WaitForSeconds(2.5f);
        canvasMuertePj.enabled = true;
        animEfectoMuerte.SetTrigger("playEfect");
        yield return new WaitForSeconds(6.0f);
        FindObjectOfType<GestorEscena>().gameOver();
    }

    /// <summary>
    /// The camera effect is turned on and then off 3 seconds later; overlapping hits each turn it
    /// off on their own schedule.
    /// </summary>
    IEnumerator playHitEffect()
    {
        eventosMapa.setCamEffect(1, 2, true);
        yield return new WaitForSeconds(3.0f);
        eventosMapa.setCamEffect(1, 2, false);
    }



}
