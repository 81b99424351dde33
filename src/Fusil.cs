/*
 * Makes weapon 3 active and records it in the persistence singleton. The use is ignored while
 * pushing, while dead, or when weapon 3 is already active.
 */
using UnityEngine;

public class Fusil : AccionesInventario
{
    private movAnimRbdy accionesArmas;

    void Start()
    {
        accionesArmas = FindObjectOfType<movAnimRbdy>();
    }

    public override void usar()
    {
        if (accionesArmas.emp.empujando || accionesArmas.muerto || accionesArmas.armaActiva == 3)
        {
            return;
        }

        ControlPersistencia.controlPersistencia.armaActiva = 3;
        accionesArmas.switchWeapon(3);
    }
}
