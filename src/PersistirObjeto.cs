using UnityEngine;

/// <summary>
/// Added to copied inventory items so they survive scene loads along with their slot data.
/// </summary>
public class PersistirObjeto : MonoBehaviour
{
    void Awake() //Se aplica el DontDestroyOnLoad al GameObject
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
