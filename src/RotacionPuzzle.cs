/*
 * Turns a gear about z, with y held at -90, in quarter steps at 60 degrees per second: left with
 * girarIzquierda and right with girarDerecha. Each turn picks the next quarter as its target from
 * the current indiceZ. FixedUpdate then moves indiceZ until euler z passes the target, snaps to
 * the exact quarter and calls g_p_c.verificarPuzzle. The 0 degree pose is the correct one:
 * reaching it sets posicionCorrecta, and indiceZ records it as 0 or 360 depending on direction.
 */
using UnityEngine;

public class RotacionPuzzle : MonoBehaviour {

    public bool rotar90;
    public bool rotar90Derecha;
    private float velocidadRotacion;
    public float indiceZ;
    protected float gradosRotacion;
    public bool moviendome;
    public GestorPuzzleComedor g_p_c;
    public bool posicionCorrecta;
    public AudioClip audiosPuerta;
    public AudioSource audioSource;

    // Use this for initialization
    void Start() {
        posicionCorrecta = false;
        this.velocidadRotacion = 60.0f;
        audioSource = GetComponent<AudioSource>();
    }

    void FixedUpdate() {
        if (rotar90 == true)
        {
            indiceZ += Time.deltaTime * velocidadRotacion;
            // Euler z stays between 0 and 360, so the last left quarter aims at 358 instead of
            // 360.
            transform.rotation = Quaternion.Euler(0, -90, indiceZ);

            if (transform.eulerAngles.z >= gradosRotacion)
            {
                rotar90 = false;

                // Each snap band spans a few degrees around its quarter; a stop outside every band
                // leaves indiceZ and the pose as they were reached.
                if (indiceZ > 88.0f && indiceZ < 93.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 90);
                    indiceZ = 90.0f;
                }
                else if (indiceZ > 178.0f && indiceZ < 182.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 180);
                    indiceZ = 180.0f;
                }
                else if (indiceZ > 268.0f && indiceZ < 272.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 270);
                    indiceZ = 270.0f;
                }
                else if (indiceZ > 358.0f && indiceZ < 360.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 0);
                    posicionCorrecta = true;
                    indiceZ = 0.0f;
                }

                g_p_c.verificarPuzzle();
                audioSource.Stop();
                rotar90 = false;
            }
        }



        if (rotar90Derecha == true)
        {
            indiceZ -= Time.deltaTime * velocidadRotacion;
            transform.rotation = Quaternion.Euler(0, -90, indiceZ);

            if (transform.eulerAngles.z <= gradosRotacion)
            {
                rotar90Derecha = false;

                // Mirrors the 358 case: the last right quarter aims at 2, so indiceZ stops just
                // under 2 and is stored as 360 for the next turn.
                if (indiceZ < 2.0f && indiceZ > 0.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 0);
                    indiceZ = 360.0f;
                    posicionCorrecta = true;
                }
                else if (indiceZ <= 92.0f && indiceZ >= 88.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 90);
                    indiceZ = 90.0f;
                }
                else if (indiceZ <= 182.0f && indiceZ >= 178.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 180);
                    indiceZ = 180.0f;
                }
                else if (indiceZ >= 268.0f && indiceZ <= 272.0f)
                {
                    transform.rotation = Quaternion.Euler(0, -90, 270);
                    indiceZ = 270.0f;
                }

                g_p_c.verificarPuzzle();
                audioSource.Stop();
            }
        }
    }

    public void girarIzquierda()
    {
        // Sets the shared flag on g_p_c; this class never clears it.
        g_p_c.moviendoEngranajes = true;
        posicionCorrecta = false;
        // An indiceZ outside every band keeps the previous target.
        if (indiceZ >= 88.0f && indiceZ <= 93.0f)
        {
            gradosRotacion = 180.0f;
        }
           
        else if (indiceZ >= 178.0f && indiceZ <= 182.0f)
        {
            gradosRotacion = 270.0f;
        }
           
        else if (indiceZ >= 268.0f && indiceZ <= 272.0f)
        {
            gradosRotacion = 358.0f;
        }
        else if (indiceZ == 0.0f || indiceZ == 360.0f)
        {
            // Starting from 0 or 360, the gear is reset to 0 so indiceZ can rise toward 90.
            transform.rotation = Quaternion.Euler(0, -90, 0);
            gradosRotacion = 90.0f;
            indiceZ = 0.0f;
        }
        rotar90 = true;
        audioSource.Play();
    }

    public void girarDerecha()
    {
        g_p_c.moviendoEngranajes = true;
        posicionCorrecta = false;
        if (indiceZ == 0.0f || indiceZ == 360.0f)
        {
            // From the correct pose, z is set to 360, the same pose, so indiceZ can fall toward
            // 270.
            transform.rotation = Quaternion.Euler(0, -90, 360);
            indiceZ = 360.0f;
            gradosRotacion = 270.0f;
        }
        else if (indiceZ >= 268.0f && indiceZ <= 272.0f)
        {
            gradosRotacion = 180.0f;
        }
        else if (indiceZ <= 182.0f && indiceZ >= 178.0f)
        {  
            gradosRotacion = 90.0f;
        }
        else if (indiceZ <= 92.0f && indiceZ >= 88.0f)
        {
            // Aims at 2 rather than 0, which euler z would skip by wrapping to just under 360.
            gradosRotacion = 2;
        }

        rotar90Derecha = true;
        audioSource.Play();
    }

    public void posicionarManualmente(int opcion)
    {
        // Options 1 to 3 set 90, 180 and 270, and 4 sets the correct 0 pose; any other value
        // changes nothing.
        switch (opcion)
        {
            case 1:
                transform.rotation = Quaternion.Euler(0, -90, 90.0f);
                indiceZ = 90.0f;
                break;
            case 2:
                transform.rotation = Quaternion.Euler(0, -90, 180.0f);
                indiceZ = 180.0f;
                break;
            case 3:
                transform.rotation = Quaternion.Euler(0, -90, 270.0f);
                indiceZ = 270.0f;
                break;
            case 4:
                transform.rotation = Quaternion.Euler(0, -90, 0);
                indiceZ = 0.0f;
                posicionCorrecta = true;
                break;



        }

    }
}
