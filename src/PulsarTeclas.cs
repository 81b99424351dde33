/*
 * Turns one keypad key into a digit press for GestorControlAcceso. A click while the puzzle is
 * active appends strDigito to the shared sequence, raises numDigito and lights this key's renderer
 * in the row for that digit position. It calls verificarSecuencia on the third digit, plays the
 * key sound and animates the key in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PulsarTeclas : MonoBehaviour
{
    [SerializeField]
    private GestorControlAcceso gestorPuzzle;
    [SerializeField]
    private string strDigito;
    [SerializeField]
    private int indexDigito;
    private Transform tr;
    private float startPosZ;

    private void Awake()
    {
        if (gestorPuzzle == null)
        {
            // The parent is used only when no manager was assigned in the inspector.
            gestorPuzzle = GetComponentInParent<GestorControlAcceso>();
        }
        tr = GetComponent<Transform>();
    }

    private void Start()
    {
        startPosZ = tr.localPosition.z;
        EventTrigger eventTrigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry_pointerDown = new EventTrigger.Entry();
        entry_pointerDown.eventID = EventTriggerType.PointerClick;
        entry_pointerDown.callback.AddListener((data) => { OnClickDelegate((PointerEventData)data); });
        eventTrigger.triggers.Add(entry_pointerDown);
    }

    public void OnClickDelegate(PointerEventData data)
    {
        // After the third digit, verificarSecuencia clears puzzleActivo, which blocks presses here
        // until a wrong attempt has been reset.
        if (!gestorPuzzle.puzzleActivo) return;
        if(gestorPuzzle.numDigito <= 3)
        StartCoroutine(activarFicha());
    }

    private IEnumerator activarFicha()
    {
        // numDigito is incremented first, so it holds this digit's 1-based position: the first
        // press lights rendDigito1 and the third lights rendDigito3.
        gestorPuzzle.numDigito++;
        gestorPuzzle.secuenciaDigitada += strDigito;
        switch (gestorPuzzle.numDigito)
        {
            case 1:
                {
                    gestorPuzzle.rendDigito1[indexDigito].enabled = true;
                    break;
                }
            case 2:
                {
                    gestorPuzzle.rendDigito2[indexDigito].enabled = true;
                    break;
                }
            case 3:
                {
                    gestorPuzzle.rendDigito3[indexDigito].enabled = true;
                    break;
                }
        }
        if (gestorPuzzle.numDigito == 3)
            gestorPuzzle.verificarSecuencia();

        //audio
        gestorPuzzle.audioSource.PlayOneShot(gestorPuzzle.audiosPuzzle[2]);

        // The key moves along its forward axis at 0.1 units per second until its local z reaches
        // 0.125. It then moves back until z is at or below startPosZ, where it snaps to the
        // resting z. For a key resting at z = 0.1, that is about 0.25 seconds each way.
        int direccion = 1;
        while (true)
        {
            if (tr.localPosition.z >= 0.125f)
            {
                direccion = -1;
            }
            tr.Translate(Vector3.forward * Time.deltaTime*0.1f*direccion);
            if (tr.localPosition.z <= startPosZ)
            {
                tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, startPosZ);
                yield break;
            }
            yield return null;
        }
    }
}
