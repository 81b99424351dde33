/*
 * Makes weapon 2 active and records it in the persistence singleton. The use is ignored while
 * pushing, while dead, or when weapon 2 is already active.
 */
using UnityEngine;

public class Pistola : AccionesInventario
{
    private movAnimRbdy accionesArmas;

    void Start()
    {
        accionesArmas = FindObjectOfType<movAnimRbdy>();
    }

    public override void usar()
    {
        if(accionesArmas.emp.empujando || accionesArmas.muerto || accionesArmas.armaActiva == 2)
        {
            return;
        }

        ControlPersistencia.controlPersistencia.armaActiva = 2;
        accionesArmas.switchWeapon(2);
    }
}
