using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CinematicaScrip : MonoBehaviour
{
    public EventosMapa eventosMapa;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector value with the first EventosMapa found in the scene.
        eventosMapa =FindObjectOfType<EventosMapa>();
        eventosMapa.offVisualComponentsCinematic(false);
    }
}
