using UnityEngine;

public class GameLogic_Winter_left_box : MonoBehaviour {
	public static bool isCompleteBox = false;
	int score = 0;
	
	void Start()
	{
		isCompleteBox = false;
	}
	
	//Takes the two wnt_snow_ items; with both in, the door can be opened.
	void OnTriggerEnter(Collider other)
	{
		if(GameLogic.TakeItem(other, "wnt_snow_"))
		{
			score++;
			isCompleteBox = score == 2;
		}
	}
}
