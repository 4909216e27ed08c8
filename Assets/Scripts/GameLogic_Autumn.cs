/*
 * Counts autm_ items taken by this trigger while isPlay holds; the fifth stops play and completes
 * the mission. destroy removes the object whose Start ran last.
 */
using UnityEngine;

public class GameLogic_Autumn : MonoBehaviour {
	public static int PlayerScore = 0;
	public static bool isPlay = true;
	static GameObject game;
	
	void Start()
	{
		game = gameObject;
	}
	
	//Takes the five autm_ items while the game plays.
	void OnTriggerEnter(Collider other)
	{
		if(isPlay && GameLogic.TakeItem(other, "autm_"))
		{
			PlayerScore++;
			if(PlayerScore == 5)
			{
				isPlay = false;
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
