/*
 * Using the lever fires RejaSegundoPiso only in saved scene 3 while that event is active, and only
 * then runs the base use.
 */
using UnityEngine;

public class Palanca : AccionesInventario
{
    public override void usar()
    {
        if (ControlPersistencia.controlPersistencia.numEscenaGuardado == 3)
        {
            RejaSegundoPiso palancaActiva = FindObjectOfType<RejaSegundoPiso>();
            if (palancaActiva.eventoActivo)
            {
                palancaActiva.activarEvento();
                base.usar();
            }
        }
    }
}
