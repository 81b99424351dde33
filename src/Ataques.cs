/*
 * Boss hit box whose effect depends on the Animator's current layer-0 state and this object's tag.
 * During "alcanzar" a golpeMano box grabs the player and starts a timed strangle coroutine. During
 * "atrapando" a golpeEspalda box calls estrangulando(false, damage). During "ataqueSalto" a
 * golpeMano box deals normal damage unless bossIA.saltarAtrapar is set. While bossIA.estrangulando
 * is true, Update pins the grabbed player to an offset from the colManos transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ataques : MonoBehaviour {
    //Special enemies parameters
    public int damageAmount;
    BoxCollider colGolpe;
    Animator anim;
    Transform transf;
    BossIA bossIA;
    movAnimRbdy edward;
    Transform colManosTr;

    //Captura
    public float x;
    public float y;
    public float z;

    
    

    // Use this for initialization
    void Start () {
        colGolpe = GetComponent<BoxCollider>();
        anim = GetComponentInParent<Animator>();
        transf = GetComponent<Transform>();
        bossIA = GetComponentInParent<BossIA>();
        colManosTr = bossIA.colManos.transform;
        colGolpe.enabled = false;
    }
    void OnTriggerEnter(Collider col)
    {
        
        if (col.CompareTag("Player"))
        {
            if(anim.GetCurrentAnimatorStateInfo(0).IsName("alcanzar") && transf.CompareTag("golpeMano"))
            {
                colGolpe.enabled = false;
                edward = col.GetComponent<movAnimRbdy>();
                StartCoroutine(estrangulacion());
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("atrapando") && transf.CompareTag("golpeEspalda"))
            {
                colGolpe.enabled = false;
                col.GetComponent<RecibirAtaques>().estrangulando(false,damageAmount);
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("ataqueSalto")&&!bossIA.saltarAtrapar&& transf.CompareTag("golpeMano"))
            {
                colGolpe.enabled = false;
                col.GetComponent<RecibirAtaques>().recibirAtaque(damageAmount, 0);//el 0 corresponde con movimiento enum en RecibirAtaques
            }
           
        }
    }
    IEnumerator estrangulacion()
    {
        edward.posicionAtrapado = edward.transf.position;
        Vector3 lookDir = new Vector3(bossIA.transf.position.x, 0f, bossIA.transf.position.z) - new Vector3(edward.transf.position.x, 0f, edward.transf.position.z);
        edward.transf.rotation = Quaternion.LookRotation(lookDir);
        bossIA.estrangulando = true;
        anim.SetBool("atrapado", true);
        edward.rbody.isKinematic = true;
        edward.restringirMov = true;
        edward.GetComponent<RecibirAtaques>().estrangulando(true,0);
        // The player is held for 3.65 seconds, then kinematics, movement and "atrapado" are
        // restored.
        yield return new WaitForSeconds(3.65f);
        bossIA.estrangulando = false;
        edward.rbody.isKinematic = false;
        edward.restringirMov = false;
        anim.SetBool("atrapado", false);
    }
    void Update()
    {
        if (transf.CompareTag("golpeMano") && bossIA.estrangulando)
        {
            // Reapplied every frame so the player follows the hands as the animation moves them.
            edward.transf.position = colManosTr.position + colManosTr.right * x + colManosTr.up * y + colManosTr.forward * z; 
        }
    }
}
