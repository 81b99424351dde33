using UnityEngine;

/// <summary>
/// Explosive arrows (flechasActivas 1) for the crossbow (weapon 1); mirror of PackFlechas with
/// indices swapped.
/// </summary>
public class PackFlechasExplosivas : AccionesInventario
{
    public AccionesInventario guardarMunNormales;

    public override void usar() //Metodo sobreescrito del script AccionesInventario
    {
        movAnimRbdy accionesArmas = FindObjectOfType<movAnimRbdy>();
        Bocadillos claseBocadillo = FindObjectOfType<Bocadillos>();
        GestorSlots gestorInv = FindObjectOfType<GestorSlots>();

        if (accionesArmas.armaActiva == 1)
        {
            // Same type already loaded: the pack is added on top of current ammo.
            if (accionesArmas.flechasActivas == 1)
            {
                accionesArmas.municion += cantidad;
                accionesArmas.textoMunicion.text = accionesArmas.municion.ToString();
                accionesArmas.municionFlechasExplosivas = accionesArmas.municion;
                ControlPersistencia.controlPersistencia.municionFlechasExplosivas = accionesArmas.municion;
                botonSeleccionado.cantidad -= cantidad;
                base.usar();
            }
            else
            {
                // Other type loaded: current normal-arrow ammo is replaced by this pack's amount.
                accionesArmas.anim.SetTrigger("cambiarArma");
                accionesArmas.GetComponent<sonidos>().reproducirSonido("CambiarArma");
                // Kept so the replaced normal arrows can go back into the inventory.
                int municionAnterior = accionesArmas.municion; //Se guarda la municion activa del tipo de flechas activo
                accionesArmas.municion = cantidad; //La municion se actualiza con la cantidad que posee el item
                accionesArmas.textoMunicion.text = accionesArmas.municion.ToString();
                accionesArmas.municionFlechasExplosivas = accionesArmas.municion;
                accionesArmas.flechasActivas = 1; //Como esta verificacion solo se ejecuta si la flecha explosiva esta seleccionada, se le asigna el valor correspondiente
                accionesArmas.proyectil = accionesArmas.setProyectil[accionesArmas.flechasActivas]; //Se asigna la bala explosiva al componente
                ControlPersistencia.controlPersistencia.flechasActivas = 1;
                ControlPersistencia.controlPersistencia.municionFlechasExplosivas = accionesArmas.municion;

                botonSeleccionado.cantidad -= cantidad;
                base.usar();

                // A leftover of 0 creates no item. Otherwise the normal arrows come back as a new
                // item with the same setup as a picked-up copy.
                if (municionAnterior > 0) //La municion se guarda en el inventario solo si posee cantidad mayor a 0 en las balas activas
                {
                    AccionesInventario objetoTemporal = Instantiate(guardarMunNormales, new Vector3(0, 1000, 0), Quaternion.identity);
                    objetoTemporal.GetComponent<Collider>().enabled = false;
                    objetoTemporal.gameObject.AddComponent<PersistirObjeto>();
                    objetoTemporal.cantidad = municionAnterior;
                    gestorInv.organizarNuevoObjeto(objetoTemporal, objetoTemporal.cantidad);
                }

                accionesArmas.verFlechaActiva[0].SetActive(false); //Se actualiza la informacion en la interfaz que muestra el tipo de bala activa
                accionesArmas.verFlechaActiva[1].SetActive(true);
            }

            // Runs in both branches so the animator ammo value matches municion.
            accionesArmas.anim.SetInteger("ammo", accionesArmas.municion);
        }
        else
        {
            claseBocadillo.escribirBocadillo("I need a crossbow");
        }
    }
}
