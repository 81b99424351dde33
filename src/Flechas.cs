/*
 * Drives an arrow fired with an impulse that destroys itself after 5 seconds. On hitting an enemy,
 * by collision or trigger, it plays a hit sound; a normal arrow deals danioFlecha to the enemy's
 * DamageManager and is destroyed, while an explosive arrow sticks to the enemy, alerts it and
 * after a delay explodes, damaging each DamageManager found in a 5-unit sphere once. Triggers
 * tagged "InteraccionProyectil" start a GestorEventos event.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Flechas : MonoBehaviour
{

    Transform transf;
    BoxCollider boxC;
    Rigidbody rbody;

    public int velocidad;
    public int danioFlecha;
    public Transform objetivo;
    public Vector3 dirProy;

    public bool explosiva;
    Collider[] hitColliders;

    sonidos targetSounds;
    EfectosBoss efectos;

    bool activarExplosiva = false;

    void Awake()
    {
        transf = GetComponent<Transform>();
        boxC = GetComponent<BoxCollider>();
        rbody = GetComponent<Rigidbody>();

    }

    // Use this for initialization
    void Start()
    {
        // velocidad is only read here, so zeroing it on impact later does not change the flight.
        rbody.AddForce(dirProy * velocidad, ForceMode.Impulse);
        Destroy(gameObject, 5f);
    }

    void OnCollisionEnter(Collision col)
    {
        velocidad = 0;
        // The box collider is turned off on the first collision, so the arrow cannot hit twice.
        boxC.enabled = false;

        GameObject targetObject = col.gameObject;

        if (targetObject.CompareTag("Enemigo"))
        {
            targetSounds = targetObject.GetComponentInParent<sonidos>();
            targetSounds.reproducirSonido("FlechazoCuerpo");
            if (explosiva)
            {
                // An explosive arrow is frozen, parented to the hit collider and made kinematic so
                // it rides along with the enemy until it explodes.
                rbody.freezeRotation = true;
                transf.parent = col.transform;
                rbody.useGravity = false;
                rbody.isKinematic = true;

                targetObject.GetComponentInParent<DamageManager>().playerDetected();

                efectos = targetObject.GetComponentInParent<EfectosBoss>();

                StartCoroutine(yieldActivarExplosion(col.transform,targetObject.GetComponentInParent<DamageManager>()));
            }
            else
            {
                // Collision hits pass the first contact point; the trigger path below has no
                // contact and passes Vector3.zero.
                targetObject.GetComponentInParent<DamageManager>().takeDamage(danioFlecha, col.contacts[0].point, false);
                Destroy(gameObject);
            }

        }
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Enemigo"))
        {
            targetSounds = col.GetComponentInParent<sonidos>();
            targetSounds.reproducirSonido("FlechazoCuerpo");

            if (explosiva)
            {
                rbody.freezeRotation = true;
                transf.parent = col.transform;
                rbody.useGravity = false;
                rbody.isKinematic = true;

                efectos = col.GetComponentInParent<EfectosBoss>();

                col.GetComponentInParent<DamageManager>().playerDetected();
                StartCoroutine(yieldActivarExplosion(col.transform,col.GetComponentInParent<DamageManager>()));
            }
            else
            {
                col.GetComponentInParent<DamageManager>().takeDamage(danioFlecha, Vector3.zero, false);
                Destroy(gameObject);
            }

        }

        // Checked separately from the enemy case, so the event fires for any arrow type.
        if(col.CompareTag("InteraccionProyectil"))//activa un evento en especifico ya no es una explosion, ahora no pertenece al enemigo iteractua con un objetoa fuera de este
        {
            //accion del eveneto especialmente con la letra
            col.GetComponent<GestorEventos>().interaccionProyectil();
        }

    }

    /// <summary>
    /// Waits 2 seconds, triggers effects 1 to 3 on the enemy's EfectosBoss, waits 0.3 seconds more,
    /// then plays the sound, calls explotarEnemigo and applies area damage before destroying the
    /// arrow 0.1 seconds later.
    /// </summary>
    IEnumerator yieldActivarExplosion(Transform tr,DamageManager explosion)
    {
        
        yield return new WaitForSeconds(2f);

        efectos.activarEfecto(1);
        efectos.activarEfecto(2);
        efectos.activarEfecto(3);
        
            yield return new WaitForSeconds(0.3f);
        targetSounds.reproducirSonido("ExplosionFlecha");
            explosion.explotarEnemigo();
            activarExplosion(tr.position, 5f);
            Destroy(this.gameObject,0.1f);
        
        }
        
    void activarExplosion(Vector3 center, float radius)
    {
        // The mask selects only layer 19 for the overlap test.
        int layerMask = 1 << 19;

        hitColliders = Physics.OverlapSphere(center, radius,layerMask);

        for (int i = 0; i < hitColliders.Length; i++)
        {
            DamageManager script = hitColliders[i].GetComponentInParent<DamageManager>();

            // Several colliders can share one parent DamageManager; collecting them into a
            // distinct list means each enemy takes explosion damage once.
            if (!enemigoExplosion.Contains(script))
            {
                enemigoExplosion.Add(script);
            }
        }

        for (int i = 0; i < enemigoExplosion.Count; i++)
        {
            // The explosion centre and true are passed, which the normal hit does not do.
            enemigoExplosion[i].takeDamage(danioFlecha, center, true);
        }
    }

    List<DamageManager> enemigoExplosion = new List<DamageManager>();
}
