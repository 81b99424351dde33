/*
 * Turns presses and drags on a UI background image into an input vector, moving the child knob
 * image to match and resetting both on release. Horizontal and Vertical read that vector and fall
 * back to the keyboard axes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class joy : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	public UnityEngine.UI.Image bgImg;
	public UnityEngine.UI.Image joystickImg;
	private Vector3 inputVector;
	private Vector3 posIniBbImg;

	private void Start ()
	{
		bgImg = GetComponent<UnityEngine.UI.Image> ();
		joystickImg = transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ();

		// Saved here so OnPointerUp can put the background back where it started.
		posIniBbImg = bgImg.rectTransform.anchoredPosition;
	}

	public virtual void OnPointerDown (PointerEventData ped)
	{
		OnDrag (ped);
	}

	public virtual void OnPointerUp (PointerEventData ped)
	{
		inputVector = Vector3.zero;

		joystickImg.rectTransform.anchoredPosition = Vector3.zero;
		bgImg.rectTransform.anchoredPosition = posIniBbImg;
	}

	public virtual void OnDrag (PointerEventData ped)
	{
		Vector2 pos;

		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform
	     , ped.position
	     , ped.pressEventCamera
	     , out pos)) {
			// Dividing by the background size turns the local point into a fraction of its size.
			pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);

			inputVector = new Vector3 (pos.x * 3, 0, pos.y * 3);
			// A fraction of 0.2 becomes 0.6 and stays as it is; 0.5 becomes 1.5 and is normalized
			// to 1.
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

			// At full deflection the knob sits 0.4 of the background size away from the centre.
			joystickImg.rectTransform.anchoredPosition = new Vector3 (inputVector.x * (bgImg.rectTransform.sizeDelta.x / 2.5f), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 2.5f));
		}
	}

	public void dragExterno (PointerEventData ped)
	{
		Vector2 pos;

		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform
	     , ped.position
	     , ped.pressEventCamera
	     , out pos)) {
			pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);

			inputVector = new Vector3 (pos.x * 3, 0, pos.y * 3);
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

			joystickImg.rectTransform.anchoredPosition = new Vector3 (inputVector.x * (bgImg.rectTransform.sizeDelta.x / 2.5f), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 2.5f));
		}
	}
	
	public float Horizontal ()
	{
		// An exactly zero joystick axis passes control to the keyboard axis.
		if (inputVector.x != 0) {
			return inputVector.x;
		} else
			return Input.GetAxis ("Horizontal");
	}

	public float Vertical ()
	{
		if (inputVector.z != 0) {
			return inputVector.z;
		} else
			return Input.GetAxis ("Vertical");
	}
}
