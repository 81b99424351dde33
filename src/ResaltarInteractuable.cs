/*
 * Highlights an object while the player stands in the trigger. On entry it swaps in
 * selectedMaterial[1], reads its _Outline value as the peak and starts a coroutine. The coroutine
 * moves _Outline between 0 and that peak at 0.05 per second. On exit, resetMaterial restores
 * selectedMaterial[0] and stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResaltarInteractuable : MonoBehaviour
{
    public Renderer selectedObject;
    public Material[] selectedMaterial;
    private float maxOutline;
    private float oscillationValue;
    private bool topMax;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            selectedObject.material = selectedMaterial[1];
            selectedObject.material.EnableKeyword("_Outline");
            // Renderer.material gives this renderer its own material instance, so the SetFloat
            // calls do not change the shared asset.
            maxOutline = selectedObject.material.GetFloat("_Outline");
            oscillationValue = maxOutline;
            StartCoroutine(outLineOscillation());
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            resetMaterial();
        }
    }

    IEnumerator outLineOscillation()
    {
        while (true)
        {
            // The value starts at the peak, so the first frames ramp down.
            if (oscillationValue >= maxOutline)
            {
                topMax = true;
            }
            if (oscillationValue <= 0)
            {
                topMax = false;
            }

            if (topMax)
            {
                // Example: with a peak of 0.01, each half cycle takes 0.2 s.
                oscillationValue -= 0.05f * Time.deltaTime;
            }
            else
            {
                oscillationValue += 0.05f * Time.deltaTime;
            }
            selectedObject.material.SetFloat("_Outline", oscillationValue);
            yield return null;
        }
    }

    public void resetMaterial()
    {
        selectedObject.material = selectedMaterial[0];
        // Stopping here ends the endless loop; without it the outline would keep being written
        // onto the restored material.
        StopAllCoroutines();
    }

}
