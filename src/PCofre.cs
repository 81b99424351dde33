/*
 * Turns a lock dial around z at 60 degrees per second in 90 degree steps, to the right through
 * girarCerradura and to the left through girarCerraduraIzquierda. A turn sets the target angle
 * gradosRotacion and a motion flag. FixedUpdate then moves the running angle z until the
 * transform's euler z passes the target, and calls gpc.verificarCerradura once per turn; a 180
 * degree turn is done as two 90 degree legs. moviendome blocks a new turn until the current one
 * ends. Because euler z stays between 0 and 360, targets near a full turn are held at 358.2 or 1.2
 * and then wrapped.
 */
using UnityEngine;

public class PCofre : MonoBehaviour {

    public float z;
    public float gradosRotacion;
    public bool rotar90;
    public bool rotar90Izquierda;
    public bool rotar180;
    public bool rotar180Izquierda;
    public bool moviendome;
    public GestorPuzleCofre gpc;
    /// <summary>
    /// Degrees per second; inside FixedUpdate, Time.deltaTime is the fixed step.
    /// </summary>
    private float velocidadRotacion = 60f;
    private int vecesGiro;
    private int vecesGiroIzquierda;

    // Use this for initialization
    void Start()
    {
        vecesGiro = 0;
        vecesGiroIzquierda = 0;
        moviendome = false;
    }

    void FixedUpdate()
    {
        if (rotar90 == true)
        {
            moviendome = true;
            z += Time.deltaTime * velocidadRotacion;
            transform.rotation = Quaternion.Euler(0, 0, z);

            // Stops half a degree early, so a target of 90 ends once euler z reaches 89.5.
            if (transform.eulerAngles.z >= gradosRotacion - 0.5f)
            {
                rotar90 = false;
                // A full turn ends on the 358.2 target, and the dial is snapped to 0 so that the
                // next turn starts from 0 with z and the target in step.
                if (gradosRotacion >= 358f)
                {
                    gradosRotacion = 0;
                    z = 0;
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                gpc.verificarCerradura();
                moviendome = false;
            }
        }

        if (rotar180 == true)
        {
            moviendome = true;
            z += Time.deltaTime * velocidadRotacion;
            transform.rotation = Quaternion.Euler(0, 0, z);

            if (transform.eulerAngles.z >= gradosRotacion)
            {
                rotar180 = false;
                if(gradosRotacion >= 358f)
                {
                    z = 0;
                    gradosRotacion = 0.2f;
                }
                // After the first leg, vecesGiro goes to 1 and a second 90 degree leg is queued,
                // so verificarCerradura runs only after both. From 270, for example, the first leg
                // targets 358.2, wraps to z 0 and target 0.2, and the second leg targets 90.2.
                if (vecesGiro < 1)
                {
                    rotar180 = true;
                    vecesGiro++;
                    if (gradosRotacion >= 358.5f)
                    {
                        z = 360;
                        gradosRotacion = 359;
                    }
                    else { 
                        // Capped at 358.2 because euler z never reaches 360.
                        gradosRotacion = Mathf.Min(gradosRotacion + 90f, 358.2f);
                    }
                }
                else
                {
                    gpc.verificarCerradura();
                    moviendome = false;
                }
            }
        }




        if (rotar90Izquierda == true)
        {
            moviendome = true;
            z -= Time.deltaTime * velocidadRotacion;
            transform.rotation = Quaternion.Euler(0, 0, z);
           
            if (transform.eulerAngles.z <= gradosRotacion)
            {
                rotar90Izquierda = false;
                // A left turn that ends on the 1.2 floor resets z to 0, so the next left turn
                // restarts from 360.
                if (gradosRotacion <= 1.2f)
                {
                    z = 0;
                    gradosRotacion = 1.2f;
                }  
                gpc.verificarCerradura();
                moviendome = false;
            }
        }

        if (rotar180Izquierda == true)
        {
            moviendome = true;
            z -= Time.deltaTime * velocidadRotacion;
            transform.rotation = Quaternion.Euler(0, 0, z);

            if (transform.eulerAngles.z <= gradosRotacion)
            {
                rotar180Izquierda = false;

                if (gradosRotacion <= 1f)
                {
                    z = 0;
                    gradosRotacion = 1f;
                }
                if (vecesGiroIzquierda < 1)
                {
                    rotar180Izquierda = true;
                    vecesGiroIzquierda++;

                    // At the floor the second leg wraps: z restarts at 360 and the target becomes
                    // 270, so 90 goes to 1.2 and then to 270.
                    if (gradosRotacion <= 1.5f)
                    {
                        z = 360;
                        gradosRotacion = 270f;
                    }
                    else { 
                        gradosRotacion -= 90f;
                    }

                    // Keeps the target above 0, which euler z could skip past by wrapping to just
                    // under 360; 180 goes to 90 and then to 1.1.
                    if(gradosRotacion <= 1f)
                    {
                        gradosRotacion = 1.1f;
                    }
                }
                else
                {
                    gpc.verificarCerradura();
                    moviendome = false;
                }
            }
        }
    }

    public void girarCerradura(int cantidadGiro)
    {
        if (moviendome == false)
        {
            moviendome = true;
            // Keeps z non-negative before a new turn starts from it.
            z = Mathf.Abs(z);

            // Treats a target left near 360 as 0, so the step below aims at 90 rather than past
            // 360.
            if (gradosRotacion >= 358f) {
                z = 0;
                gradosRotacion = 0;
            }
            
            if (cantidadGiro == 1)
            {
                gradosRotacion += 90f;
                rotar90 = true;
            }
            else
            {
                if (gradosRotacion >= 358.5f)
                {
                    z = 360;
                    gradosRotacion = 359;
                }
                else
                {
                    gradosRotacion += 90f;
                }

                rotar180 = true;
                vecesGiro = 0;

            }
            // Euler z could never reach a target of 360, so the target is held at 358.2 and
            // wrapped to 0 when the turn ends.
            if(gradosRotacion >= 359f)
            {
                gradosRotacion = 358.2f;
            }

        }
    }

    public void girarCerraduraIzquierda(int cantidadGiro)
    {
        if (moviendome == false)
        {
            moviendome = true;
            z = Mathf.Abs(z);

            if (cantidadGiro == 1)
            {
                // Wraps from the bottom: z jumps to 360, the same pose as 0, and the target
                // becomes 270.
                if(gradosRotacion <= 1.5f)
                {
                    z = 360;
                    gradosRotacion = 270f;
                }
                else
                {
                    gradosRotacion -= 90f;
                }               
                rotar90Izquierda = true;

            }
            else
            {
                if (gradosRotacion <= 1.5f)
                {
                    z = 360;
                    gradosRotacion = 270f;
                }
                else
                {
                    gradosRotacion -= 90f;
                }
                rotar180Izquierda = true;
                vecesGiroIzquierda = 0;
            }
            // A target of 0 becomes 1.2, which euler z can reach while decreasing.
            if (gradosRotacion <= 1.2f)
            {
                gradosRotacion = 1.2f;
            }
        }
    }
}
