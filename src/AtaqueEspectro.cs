/*
 * Deals damageAmount to a Player that enters this trigger box while the parent EnemyManager's
 * enemigoMuerto is false; the box starts disabled and switches itself off on each hit.
 */
using UnityEngine;

public class AtaqueEspectro : MonoBehaviour {
    public int damageAmount;
    BoxCollider colGolpe;

	[SerializeField] EnemyManager enemyManager;


	// Use this for initialization
	void Start () {
		if (enemyManager == null)
			enemyManager = GetComponentInParent<EnemyManager>();

        colGolpe = GetComponent<BoxCollider>();
        colGolpe.enabled = false;
	}

    void OnTriggerEnter(Collider col)
    {
		if (col.CompareTag("Player") && !enemyManager.enemigoMuerto)
        {
            // Turning the box off here limits each activation to one hit.
            colGolpe.enabled = false;
            col.GetComponent<RecibirAtaques>().recibirAtaque(damageAmount, 0);//el 0 corresponde con movimiento enum en RecibirAtaques
        }
    }
}
