using UnityEngine;

public partial class Ani_control_Summer : MonoBehaviour {
	public GameObject popup;

	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so one press spawns one popup.
		if (Input.GetKeyDown (KeyCode.E)) {
			Instantiate(popup,transform.position,transform.rotation);
		}
		
		if (Input.GetKey (KeyCode.D)) {
			GameObject ant = GameObject.Find ("ant");
			Destroy(ant);
		}
	}
}
