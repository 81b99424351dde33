using UnityEngine;

/// <summary>
/// Normal arrows (flechasActivas 0) for the crossbow (weapon 1); the whole pack is used at once
/// with no upper limit.
/// </summary>
public class PackFlechas : AccionesInventario
{
    public AccionesInventario guardarMunExplosivas;

    public override void usar() //Metodo sobreescrito del script AccionesInventario
    {
        movAnimRbdy accionesArmas = FindObjectOfType<movAnimRbdy>();
        Bocadillos claseBocadillo = FindObjectOfType<Bocadillos>();
        GestorSlots gestorInv = FindObjectOfType<GestorSlots>();

        if (accionesArmas.armaActiva == 1)
        {
            // Same arrow type already loaded: the pack's cantidad is added to current ammo, e.g. 5
            // loaded plus a pack of 10 gives 15.
            if (accionesArmas.flechasActivas == 0)
            {
                accionesArmas.municion += cantidad;
                accionesArmas.textoMunicion.text = accionesArmas.municion.ToString();
                accionesArmas.municionFlechas = accionesArmas.municion;
                ControlPersistencia.controlPersistencia.municionFlechas = accionesArmas.municion;
                botonSeleccionado.cantidad -= cantidad;
                base.usar();
            }
            else
            {
                // Other type loaded: switch to normal arrows, replacing current ammo with the
                // pack's amount.
                accionesArmas.anim.SetTrigger("cambiarArma");
                accionesArmas.GetComponent<sonidos>().reproducirSonido("CambiarArma");
                // Explosive ammo left in the crossbow is kept here before being overwritten.
                int municionAnterior = accionesArmas.municion; //Se guarda la municion activa del tipo de flechas activo
                accionesArmas.municion = cantidad; //La municion se actualiza con la cantidad que posee el item
                accionesArmas.textoMunicion.text = accionesArmas.municion.ToString();
                accionesArmas.municionFlechas = accionesArmas.municion;
                accionesArmas.flechasActivas = 0;
                accionesArmas.proyectil = accionesArmas.setProyectil[accionesArmas.flechasActivas];
                ControlPersistencia.controlPersistencia.flechasActivas = 0;
                ControlPersistencia.controlPersistencia.municionFlechas = accionesArmas.municion;

                botonSeleccionado.cantidad -= cantidad;
                base.usar();

                // A leftover of 0 creates no inventory item. Otherwise the leftover becomes a new
                // explosive-arrow item, set up like a picked-up copy: off-screen, no collider,
                // surviving scene loads.
                if (municionAnterior > 0) //La municion se guarda en el inventario solo si posee cantidad mayor a 0 en las balas activas
                {
                    AccionesInventario objetoTemporal = Instantiate(guardarMunExplosivas, new Vector3(0, 1000, 0), Quaternion.identity);
                    objetoTemporal.GetComponent<Collider>().enabled = false;
                    objetoTemporal.gameObject.AddComponent<PersistirObjeto>();
                    objetoTemporal.cantidad = municionAnterior;
                    gestorInv.organizarNuevoObjeto(objetoTemporal, objetoTemporal.cantidad);
                }

                // Index 0 is the normal-arrow indicator, 1 the explosive one.
                accionesArmas.verFlechaActiva[0].SetActive(true); //Se actualiza la informacion en la interfaz que muestra el tipo de bala activa
                accionesArmas.verFlechaActiva[1].SetActive(false);
            }

            accionesArmas.anim.SetInteger("ammo", accionesArmas.municion);
        }
        else
        {
            claseBocadillo.escribirBocadillo("I need a crossbow");
        }
    }
}
