/*
 * Turns a held on-screen button or keyboard key into a 0-to-1 value: pointer and key events set
 * pressing, and Update ramps input up while pressed and down otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RCCUIController : MonoBehaviour, IPointerUpHandler ,  IPointerDownHandler , IPointerExitHandler {

	public float input;
	public float sensitivity = 5f;
	private bool pressing;
	public KeyCode key;

	private void OnDisable(){
		Reset ();
	}

	public void Reset(){
		pressing = false;
		input = 0f;
	}

	public void OnPointerDown(PointerEventData eventData){
		pressing = true;
	}

	public void OnPointerUp(PointerEventData eventData){
		pressing = false;
	}

	public void OnPointerExit(PointerEventData eventData){
		pressing = false;
	}

	void Update () {

		if (Input.GetKeyDown (key)) {
			pressing = true;
		} else if (Input.GetKeyUp (key)) {
			pressing = false;
		}

		// At the default sensitivity of 5, a full ramp from 0 to 1 takes about 0.2 seconds before
		// the clamps below stop it.
		if(pressing)
			input += Time.deltaTime * sensitivity;
		else
			input -= Time.deltaTime * sensitivity;

		if (input < 0f)
			input = 0f;
		if (input > 1f)
			input = 1f;

	}

}
