using UnityEngine;

/// <summary>
/// Exposes a position, an angle range and a Transform in the inspector.
/// </summary>
public class prueba : MonoBehaviour
{
    private float tiempo=0;
    public Vector3 posicion;

    public float minAngle;
    public float maxAngle = 90;

    public Transform edward;

    // Update is called once per frame
    void Update()
    {
    }
}
