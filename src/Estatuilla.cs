/*
 * Using the statuette fires EventoEstatuillaGSalon only in saved scene 47 while that event is
 * active, and only then runs the base use.
 */
using UnityEngine;

public class Estatuilla : AccionesInventario
{
    public override void usar()
    {
        if (ControlPersistencia.controlPersistencia.numEscenaGuardado == 47)
        {
            EventoEstatuillaGSalon eventoStlGrande = FindObjectOfType<EventoEstatuillaGSalon>();
            if (eventoStlGrande.eventoActivo)
            {
                eventoStlGrande.activarEvento();
                base.usar();
            }
        }
    }
}
