using UnityEngine;

public class CameraRotate : MonoBehaviour {
	//Set while an item is being dragged; the camera does not turn then.
	public static bool isPage = false;
	public float speed = 0.1f;
	float lastX;
	
	//A touch that drags sideways turns the camera about its vertical axis.
	void Update()
	{
		if(Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && !isPage)
		{
			transform.Rotate(0f, (Input.mousePosition.x - lastX) * speed, 0f);
		}
		lastX = Input.mousePosition.x;
	}
}
