using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the projectile hit does anything; the other event hooks are left empty.
/// </summary>
public class EventoItemProyectil : GestorEventos
{
    [SerializeField]private BoxCollider colCuadro;
    private Rigidbody rbody;
    private AudioSource asGlass;
    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        disparadorEvento = GetComponent<BoxCollider>();
        rbody = GetComponent<Rigidbody>();
        asGlass = GetComponent<AudioSource>();
    }

    public override void verificarEvento(){}

    public override void armandoEventoId(int num1, int num2, int num3){}

    public override void interaccionProyectil()
    {
        StartCoroutine(yieldCaidaCuadro());
    }

    public override void activarEvento(){}

    public override void terminarEvento(){}

    /// <summary>
    /// Timings: the picture falls for 0.3 s before its collider turns on, glass sounds 0.4 s later,
    /// and after a further 1.5 s it freezes and loses the collider.
    /// </summary>
    private IEnumerator yieldCaidaCuadro()
    {
        //El cubo del cuadro deja de ser kinematico
        rbody.isKinematic = false;
        disparadorEvento.enabled = false;

        //transcurre un tiempo hasta que se estampe con el piso
        yield return new WaitForSeconds(.3f);
        colCuadro.enabled = true;

        //transcurre un tiempo y reproduce un sonido de quebrarse el cristal
        yield return new WaitForSeconds(.4f);
        asGlass.Play();

        //transcurre un tiempo y se vuelve a poner kinematico y se quita el collider para simular que ya se fue
        yield return new WaitForSeconds(1.5f);
        rbody.isKinematic = true;

        colCuadro.enabled = false;
    }
}
