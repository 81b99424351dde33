using UnityEngine;

// Door opened by the lever puzzle; GestorPuzzlePalancas holds one but never calls into it.
public class AbrirPuertaPuzzle : MonoBehaviour { }
