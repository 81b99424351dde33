using UnityEngine;

/// <summary>
/// Saved state of one enemy. GestorEscena restores it from datosMapas[idMapa, 4, slot] and fills
/// idEnemy with that cell; checkEnemyDead writes 1 there, so the enemy stays dead on later loads.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public bool enemigoMuerto;
    public Transform enemyTransform; //punto al que apunta la ballesta del jugador
    public int[] idEnemy = new int[3];

    void Awake()
    {
        if (enemyTransform == null)
        {
            enemyTransform = transform;
        }
    }

    //0 vivo, 1 muerto
    public void setEnemyState(int estado)
    {
        if (estado == 1)
        {
            enemigoMuerto = true;
            gameObject.SetActive(false);
        }
    }

    public void checkEnemyDead()
    {
        enemigoMuerto = true;
        ControlPersistencia.controlPersistencia.datosMapas[idEnemy[0], idEnemy[1], idEnemy[2]] = 1;
    }
}
