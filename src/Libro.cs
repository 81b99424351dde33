/*
 * Using the book fires EventoLibroBiblioteca only in saved scene 25 while that event is active,
 * and only then runs the base use.
 */
using UnityEngine;

public class Libro : AccionesInventario
{
    public override void usar()
    {
        if (ControlPersistencia.controlPersistencia.numEscenaGuardado == 25)
        {
            EventoLibroBiblioteca eventoLibro = FindObjectOfType<EventoLibroBiblioteca>();
            if (eventoLibro.eventoActivo)
            {
                eventoLibro.activarEvento();
                base.usar();
            }
        }
    }
}
