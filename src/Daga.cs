/*
 * Using the dagger fires EventoCuadroDaga only in saved scene 16 while that event is active, and
 * only then runs the base use.
 */
using UnityEngine;

public class Daga : AccionesInventario
{
    public override void usar()
    {
        if (ControlPersistencia.controlPersistencia.numEscenaGuardado == 16)
        {
            EventoCuadroDaga eventoDaga = FindObjectOfType<EventoCuadroDaga>();
            if (eventoDaga.eventoActivo)
            {
                eventoDaga.activarEvento();
                base.usar();
            }
        }
    }
}
