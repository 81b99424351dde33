using UnityEngine;

/// <summary>
/// Particle effects of an enemy: 0 is the hit (moved to the hit point by the damage receivers),
/// 1 to 3 are the explosive arrow's burst.
/// </summary>
public class EfectosBoss : MonoBehaviour
{
    public ParticleSystem[] particulas = new ParticleSystem[4];

    public void activarEfecto(int index)
    {
        particulas[index].Play();
    }
}
