/*
 * Counts summ_ items taken by this trigger and completes the mission at the sixth; destroy removes
 * the object whose Start ran last.
 */
using UnityEngine;

public class GameLogic_Summer : MonoBehaviour {
	static GameObject game;
	int score = 0;
	
	void Start()
	{
		game = gameObject;
	}
	
	//Takes the six summ_ items.
	void OnTriggerEnter(Collider other)
	{
		if(GameLogic.TakeItem(other, "summ_"))
		{
			score++;
			if(score == 6)
			{
				GameLogic.CompleteMission();
			}
		}
	}
	
	public static void destroy()
	{
		if(game != null)
		{
			Destroy(game);
		}
	}
}
