using UnityEngine;

public class ActivacionGuardado: MonoBehaviour
{
    public GestorEscena ge;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Relies on ge.player, which GestorEscena.Start fills with the Player-tagged object.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            print("se activo la interfaz de guardado");
            ge.player.GetComponent<EventosMapa>().interfazCanvasGuardado(true);
        }
    }
}
