using UnityEngine;

public class Medicamentos : AccionesInventario
{
    [SerializeField]
    private int vidaCuracion;
    public override void usar()
    {
        movAnimRbdy accionesPers = FindObjectOfType<movAnimRbdy>();
        // At full health nothing is consumed. Healing is capped at 100: with 90 health and
        // vidaCuracion 25, health becomes 100, not 115.
        if (accionesPers.vida < 100)
        {
            accionesPers.vida += vidaCuracion; //El personaje incrementa su vida

            if (accionesPers.vida > 100)
            {
                accionesPers.vida = 100;
            }

            accionesPers.resethealthBar(accionesPers.vida); //Se actualiza la barra de vida con el nuevo valor obtenido

            ControlPersistencia.controlPersistencia.vidaPersonaje = accionesPers.vida;

            // Only one unit is spent per use, and only when healing happened.
            botonSeleccionado.cantidad--;

            accionesPers.eventosMapa.setCamEffect(1, 3, true); //Se aplica un efecto a la camara para senalar el consumo del objeto
            accionesPers.sonidosScript.reproducirSonido("CuracionEfecto");
            base.usar();
        }
    }
}
