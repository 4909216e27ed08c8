using UnityEngine;

public class GameLogic_Winter_ant : MonoBehaviour {
	public static int PlayerScore = 0;
	public static bool isPlay = true;
	
	//Takes the four wnt_ant_ items while the game plays.
	void OnTriggerEnter(Collider other)
	{
		if(isPlay && GameLogic.TakeItem(other, "wnt_ant_"))
		{
			PlayerScore++;
			if(PlayerScore == 4)
			{
				isPlay = false;
				GameLogic.CompleteMission();
			}
		}
	}
}
