using UnityEngine;
using System.Collections;

public class Pop_Up : MonoBehaviour {
	public GameObject[] popups;
	GameObject popup;
	
	//Makes pop-up n (1..3) below its place and raises it there; comptween is sent when it is up.
	public void draw(int n)
	{
		Vector3 place = popups[n - 1].transform.position;
		popup = Instantiate(popups[n - 1], new Vector3(place.x, place.y - 3f, place.z), popups[n - 1].transform.rotation) as GameObject;
		
		Hashtable hash = new Hashtable();
		hash.Add("position", place);
		hash.Add("time", 1f);
		hash.Add("onComplete", "comptween");
		hash.Add("onCompleteTarget", gameObject);
		iTween.MoveTo(popup, hash);
	}
	
	public void destroy()
	{
		if(popup != null)
		{
			Destroy(popup);
		}
	}
}
