/*
 * Using this key only runs the base inventory use.
 */
using UnityEngine;

public class Llave6 : AccionesInventario
{
    public override void usar()
    {
        base.usar();
    }
}
