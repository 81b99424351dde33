/*
 * Moves a pushable object by parenting it to the player: BtnInteraccionAcciones arms a target side
 * and calls push on each button press, which toggles between attaching and releasing the object.
 * contadorCols 4 means no side is armed. Each press also freezes movement for 0.4 seconds so the
 * push animation can line up.
 */
using System.Collections;
using UnityEngine;

public class Empujar : MonoBehaviour
{

    public movAnimRbdy movimientos;
    public BtnInteraccionAcciones accionesBoton;
    public Transform targetEmpujar, targetLado;
    public bool empujando;
    public int contadorCols;

    public Vector3 posTarEmpujar;

    public bool puedeEmpujar;

    public string lado = string.Empty;

    public int material;//1- madera, 2- cemento

    private Transform padreObjeto;

    void Start()
    {
        accionesBoton = GetComponent<BtnInteraccionAcciones>();
        movimientos = GetComponent<movAnimRbdy>();
        contadorCols = 4;
    }

    public void push()
    {
        if (!movimientos.restringirMov)
        {
            // Runs on every press, starting or stopping, whenever movement is not already
            // restricted.
            StartCoroutine(tiempoEmpujarAcomodar());

        }

        if (puedeEmpujar)
        {
            
            if (!empujando)
            {
                padreObjeto = targetEmpujar.parent;

                // Saved before reparenting and written back afterwards so the object stays where
                // it was in the world.
                posTarEmpujar = targetEmpujar.position;

                // The player is turned to the side's rotation and stepped back 0.05 units along
                // its forward axis.
                movimientos.transf.rotation = targetLado.rotation;
                movimientos.transf.position -= movimientos.transf.forward * 0.05f;

                targetEmpujar.parent = movimientos.transf;
                targetEmpujar.position = posTarEmpujar;
                contadorCols++;
                empujando = true;
            }
            else
            {
                // Releasing restores the original parent and resets every flag, then frees
                // BtnInteraccionAcciones to serve its next queued object.
                targetEmpujar.parent = padreObjeto;
                targetEmpujar = null;
                targetLado = null;
                contadorCols = 4;
                empujando = false;
                puedeEmpujar = false;
                movimientos.anim.SetBool("comienzoEmpujar", false);
                accionesBoton.resetActionObject();
            }
        }

        updateAnimPush();
    }

    /// <summary>
    /// By the time the 0.4 second wait ends, push has already toggled empujando, so the start
    /// animation is set only when a push began.
    /// </summary>
    IEnumerator tiempoEmpujarAcomodar()
    {
        movimientos.velocidad = 0;
        movimientos.rbody.velocity = Vector3.zero;
        movimientos.restringirMov = true;
        
        yield return new WaitForSeconds(0.4f);
        if (empujando)
        {
            movimientos.anim.SetBool("comienzoEmpujar", true);
        }

        movimientos.restringirMov = false;
    }

    public void startDelayPush()
    {
        StartCoroutine(tiempoEmpujarAcomodar());
    }

    public void updateAnimPush()
    {
        movimientos.anim.SetBool("empujando", empujando);
    }

    public void sonidoEmpujar()
    {
        // Chooses the sound by the material set in BtnInteraccionAcciones.handle from the side's
        // name; 0 plays nothing.
        if (material == 1)
        {
            movimientos.sonidosScript.reproducirSonido("EmpujarMueble");
        }else if(material == 2)
        {
            movimientos.sonidosScript.reproducirSonido("EmpujandoEstatua");
        }
    }

}
