using UnityEngine;

/// <summary>
/// Base of every enemy's damage receiver; arrows reach an enemy through it with
/// GetComponentInParent&lt;DamageManager&gt;().
/// </summary>
public abstract class DamageManager : MonoBehaviour
{
    // posicion es donde se coloca el efecto de golpe; explosion indica muerte por flecha explosiva
    public abstract void takeDamage(int damage, Vector3 posicion, bool explosion);

    public abstract void explotarEnemigo();

    // Una flecha explosiva clavada hace que el enemigo detecte al jugador
    public abstract void playerDetected();
}
