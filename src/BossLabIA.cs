using UnityEngine;

/// <summary>
/// Lab boss: the witch's chase and attack, from the moment it is switched on (EventoBatallaBoss)
/// rather than on detecting the player.
/// </summary>
public class BossLabIA : BrujaIA
{
    void Awake()
    {
        detectarJugador = true;
        distanciaAtaque = 2.5f;
    }
}
