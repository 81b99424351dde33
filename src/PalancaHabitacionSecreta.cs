/*
 * Forwards the mechanism action to a GestorEventos and a GestorPuzzles on the same object if they
 * are present. When both exist, both run, the event first.
 */
using UnityEngine;

public class PalancaHabitacionSecreta : Mecanismo
{   
    GestorEventos evento;
    GestorPuzzles puzzle;
    void Awake()
    {
        evento = GetComponent<GestorEventos>();
        puzzle = GetComponent<GestorPuzzles>();
    }

    public override void accionMecanismo()
    {
        if (evento)
        {
            evento.activarEvento();
        }
        if (puzzle)
        {
            puzzle.entrarPuzzle();
        }      
    }
}
