/*
 * Makes the crossbow the active weapon when it is used from the inventory. The character and
 * speech-bubble components are looked up once, in Start.
 */
using UnityEngine;

public class Ballesta : AccionesInventario
{
    private movAnimRbdy accionesArmas;
    private Bocadillos interfazBocadillos;

    void Start()
    {
        accionesArmas = FindObjectOfType<movAnimRbdy>();
        interfazBocadillos = FindObjectOfType<Bocadillos>();
    }


    public override void usar()
    {
        // Using it does nothing while pushing, while dead, or when weapon 1 is already active.
        if (accionesArmas.emp.empujando || accionesArmas.muerto || accionesArmas.armaActiva == 1)
        {
            return;
        }

        // Only pjActivo 0 switches weapon; any other value shows a bubble instead.
        if (accionesArmas.pjActivo == 0)
        {
            accionesArmas.switchWeapon(1);

            ControlPersistencia.controlPersistencia.armaActiva = 1;
        }
        else
        {
            interfazBocadillos.escribirBocadillo("I do not have the crossbow");
        }
    }
}
