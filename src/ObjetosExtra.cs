using UnityEngine;

/// <summary>
/// Object the player can examine (tag "ObjetoExtra"); the "Interaccion" button shows its text.
/// </summary>
public class ObjetosExtra : MonoBehaviour
{
    public string textoObjetoExtra;
}
