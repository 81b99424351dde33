using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the gas texture drift by moving the RawImage UV rect down 0.001 per frame. The speed
/// depends on frame rate.
/// </summary>
public class EfectoGas : MonoBehaviour
{
    public RawImage imagenGas;

    // Start is called before the first frame update
    void Start()
    {
        // This overwrites any RawImage set in the Inspector, so the component must sit on the same
        // object.
        imagenGas = GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
        imagenGas.uvRect = new Rect(imagenGas.uvRect.x, imagenGas.uvRect.y - 0.001f, imagenGas.uvRect.width, imagenGas.uvRect.height);
    }
}
