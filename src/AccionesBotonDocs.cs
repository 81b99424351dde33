/*
 * Makes a document button blink while it is selected. The coroutine pulses the image alpha between
 * 0.3 and 1 each frame until another component sets stopCoroutines, then restores full alpha and
 * clears onEffect. InterfazDocumentos reads onEffect before starting a pulse and sets
 * stopCoroutines to end one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccionesBotonDocs : MonoBehaviour
{
    public string tituloDocumento;
    [TextArea]
    public string textoDocumento;
    public Button botonDocumento;
    public Image imagenDocumento;
    public bool stopCoroutines;
    public bool onEffect;
    bool maximoAlfa;

    private void Awake()
    {
        botonDocumento = GetComponent<Button>();
        imagenDocumento = GetComponent<Image>();
    }

    public void startSelectEffect()
    {
        StartCoroutine(selectEffect());
    }
    IEnumerator selectEffect()
    {
        onEffect = true;
        // Cleared before the first yield, so a stop flag left over from an earlier run does not
        // end this one at once.
        stopCoroutines = false;
        while (true)
        {           
            // Alpha moves 1 per second, so going from 1 down to 0.3 takes about 0.7 s and a full
            // pulse about 1.4 s.
            if (imagenDocumento.color.a >= 1)
            {
                maximoAlfa = true;
            }
            else if (imagenDocumento.color.a <= 0.3f)
            {
                maximoAlfa = false;
            }
            if (maximoAlfa)
            {
                imagenDocumento.color = new Color(imagenDocumento.color.r, imagenDocumento.color.g, imagenDocumento.color.b, imagenDocumento.color.a - (Time.deltaTime));
            }
            else
            {
                imagenDocumento.color = new Color(imagenDocumento.color.r, imagenDocumento.color.g, imagenDocumento.color.b, imagenDocumento.color.a + (Time.deltaTime));
            }

            // Checked after the step, so the frame that sees the flag ends with alpha forced back
            // to 1.
            if (stopCoroutines)
            {

                imagenDocumento.color = new Color(imagenDocumento.color.r, imagenDocumento.color.g, imagenDocumento.color.b, 1);
                onEffect = false;
                break;
            }
            yield return null;
        }
    }
}
