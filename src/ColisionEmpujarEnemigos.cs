/*
 * While any trigger overlaps, slows the parent's animator to 0.3 speed if its base layer is in the
 * "enPiso" state, and restores speed 1 on any exit.
 */
using UnityEngine;

public class ColisionEmpujarEnemigos : MonoBehaviour {

    [SerializeField]
    private movAnimRbdy infoPadre;

    void Awake()
    {
        if (infoPadre == null)
        {
            infoPadre = GetComponentInParent<movAnimRbdy>();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (infoPadre.anim.GetCurrentAnimatorStateInfo(0).IsName("enPiso"))
        {
            infoPadre.anim.speed = 0.3f;
        }


    }

    void OnTriggerExit(Collider col)
    {
        infoPadre.anim.speed = 1f;
    }
}
