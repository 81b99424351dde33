using UnityEngine;

public class MunicionFusil : AccionesInventario
{
    public override void usar() //Metodo sobreescrito del script AccionesInventario
    {
        movAnimRbdy accionesArmas = FindObjectOfType<movAnimRbdy>();
        Bocadillos claseBocadillo = FindObjectOfType<Bocadillos>();

        // Only works with the rifle (weapon 3) equipped.
        if (accionesArmas.armaActiva == 3)
        {
            // Magazine holds 30; a full magazine consumes nothing and plays no reload.
            if (accionesArmas.municion < 30) //Este if se encarga de limitar la cantidad del arma actual a su maxima cantidad de municion (CONTROLADA EN SCRIPT DEL PERSONAJE)
            {
                // Example: with 22 loaded, munRestante is 8. From a stack of 50, 8 move and 42
                // remain. From a stack of 5, all 5 move and 27 are loaded.
                int munRestante = 30 - accionesArmas.municion; //Este valor se encarga de guardar la cantidad que el arma activa necesita hasta llenarse

                if (botonSeleccionado.cantidad >= munRestante)
                {
                    botonSeleccionado.cantidad = botonSeleccionado.cantidad - munRestante;
                    accionesArmas.municion = accionesArmas.municion + munRestante; //El proceso es el mismo, reducir su cantidad del item en el inventario y aplicar el exceso en la municion activa
                }
                else
                {
                    accionesArmas.municion += botonSeleccionado.cantidad;
                    botonSeleccionado.cantidad -= botonSeleccionado.cantidad;
                }

                accionesArmas.anim.SetTrigger("recargarArma"); //Se ejecuta la animacion de la recarga actual
                accionesArmas.textoMunicion.text = accionesArmas.municion.ToString(); //Se actualiza el valor que muestra la municion actual del arma
                ControlPersistencia.controlPersistencia.municionFusil = accionesArmas.municion;
                base.usar();

                // Animator ammo value is set after base usar, with the final count.
                accionesArmas.anim.SetInteger("ammo", accionesArmas.municion);
            }
        }
        else
        {
            claseBocadillo.escribirBocadillo("I need an assault rifle");
        }
    }
}
