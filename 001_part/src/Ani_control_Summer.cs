using UnityEngine;

public partial class Ani_control_Summer : MonoBehaviour {
	public GameObject popup;

	// Update is called once per frame
	void Update () {
		// GetKey is true every frame the key is held, so one popup spawns per frame.
		if (Input.GetKey (KeyCode.E)) {
			Instantiate(popup,transform.position,transform.rotation);
		}
		
		if (Input.GetKey (KeyCode.D)) {
			GameObject ant = GameObject.Find ("ant");
			Destroy(ant);
		}
	}
}
