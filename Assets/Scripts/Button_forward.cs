/*
 * Writes a console log line whenever the private ButtonPressed method runs.
 */
using UnityEngine;

public class Button_forward : MonoBehaviour {
	void ButtonPressed() {
		Debug.Log ("Pressed");
	}
}
