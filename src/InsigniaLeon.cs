/*
 * In saved scene 29, if the bars puzzle manager allows it, the insignia is placed in that
 * manager's active slot mechanism and the base use runs.
 */
using UnityEngine;

public class InsigniaLeon : AccionesInventario
{
    /// <summary>
    /// When an item with id 13 or 18 is picked up, Inventario calls retirarEmblema on this
    /// mechanism.
    /// </summary>
    public MecanismoRanuraRejas mecanismoRanura;

    public override void usar()
    {   
        if (ControlPersistencia.controlPersistencia.numEscenaGuardado == 29)
        {
            GestorPuzzleRejas gestorPuzzleRejas = FindObjectOfType<GestorPuzzleRejas>();
            if (gestorPuzzleRejas.permitirActivacion)
            {
                gestorPuzzleRejas.mecanismoActivo.acomodarInsigniaRanura(this);
                base.usar();
            }
        }  
    }
}
