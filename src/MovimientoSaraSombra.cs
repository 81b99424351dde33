/*
 * Moves this object forward at velocidadsra units per second while activarMovimiento is set, and
 * clears that flag once its z position drops below -30.
 */
using UnityEngine;

public class MovimientoSaraSombra : MonoBehaviour
{
    public bool activarMovimiento;
    private Transform tr;
    public float velocidadsra;
    void Awake()
    {
        tr = GetComponent<Transform>();
    }

    private void Start()
    {
        // Overwrites any Inspector speed with 4 units per second.
        velocidadsra = 4;
    }

    // Update is called once per frame
    void Update()
    {
        if (activarMovimiento)
        {
            tr.position += tr.forward * velocidadsra * Time.deltaTime;
            if (tr.position.z < -30)
            {
                activarMovimiento = false;
            }
        }
    }
}
