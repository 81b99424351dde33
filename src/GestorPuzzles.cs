/*
 * Abstract base for puzzle managers, sharing the puzzleActivado flag and three entry hooks.
 */
using UnityEngine;

public abstract class GestorPuzzles : MonoBehaviour
{
    public int puzzleActivado;
    public abstract void entrarPuzzle();
    public abstract void comprobarPuzzle();
    public abstract void armandoId(int num1, int num2, int num3);
}
