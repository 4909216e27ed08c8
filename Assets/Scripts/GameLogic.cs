using UnityEngine;

//What the four game targets share.
public static class GameLogic {
	//An item of the game (its tag starts with the game's prefix) that is not in yet stops where it
	//was dropped: its Cam_Tilt move_ flag goes false. Returns whether it came in.
	public static bool TakeItem(Collider item, string game)
	{
		if(!item.tag.StartsWith(game))
		{
			return false;
		}
		System.Reflection.FieldInfo move = typeof(Cam_Tilt).GetField("move_" + item.tag);
		if(!(bool)move.GetValue(null))
		{
			return false;
		}
		move.SetValue(null, false);
		return true;
	}
	
	//The page's mission is complete: the forward button blinks until the next page turn.
	public static void CompleteMission()
	{
		Cam_Tilt.isMissionComplete = true;
		Cam_Tilt.ui_forward.renderer.enabled = false;
		Cam_Tilt.ui_forward_blink.renderer.enabled = true;
	}
}
