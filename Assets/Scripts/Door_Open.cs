/*
 * Draw copies the door prefab into the scene; Destroy removes the latest copy, if any.
 */
using UnityEngine;

public class Door_Open : MonoBehaviour {
	public GameObject door;
	GameObject openDoor;
	
	//Shows the open door.
	public void Draw()
	{
		openDoor = Instantiate(door) as GameObject;
	}
	
	public void Destroy()
	{
		if(openDoor != null)
		{
			Destroy(openDoor);
		}
	}
}
