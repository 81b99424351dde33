/*
 * Hides a teleport inside a fade: fadeCArgarEscena(true, 1), a 1 s wait, a copy of
 * posicionDestino's position and rotation, a 0.5 s wait, then fadeCArgarEscena(false, 1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EscalerasCambioNivel : MonoBehaviour
{
    public Transform posicionDestino;

    public IEnumerator yieldAccionEscalera(Transform pj, BtnInteraccionAcciones fades, EventosMapa eventosMapa)
    {
        fades.fadeCArgarEscena(true, 1);
        yield return new WaitForSeconds(1.0f);
        pj.position = posicionDestino.position;
        pj.rotation = posicionDestino.rotation;
        yield return new WaitForSeconds(0.5f);
        fades.fadeCArgarEscena(false, 1);
    }
}
