/*
 * Using the emblem fires EventoPuzzleReliquias only in saved scene 33 while that event is active,
 * and only then runs the base use.
 */
using UnityEngine;

public class Emblema : AccionesInventario
{
    public override void usar()
    {
        if (ControlPersistencia.controlPersistencia.numEscenaGuardado == 33)
        {
            EventoPuzzleReliquias eventoTablero = FindObjectOfType<EventoPuzzleReliquias>();
            if (eventoTablero.eventoActivo)
            {
                eventoTablero.activarEvento();
                base.usar();
            }
        }
    }
}
