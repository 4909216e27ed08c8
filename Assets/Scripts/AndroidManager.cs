using UnityEngine;

public class AndroidManager {
	static AndroidManager instance;
	
	//The Unity player's Android activity.
	public AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	
	//Made on first use.
	public static AndroidManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new AndroidManager();
			}
			return instance;
		}
	}
	
	//"1" turns the ad on, "0" turns it off.
	public void toggleAd(string value)
	{
		activity.Call("toggleAd", value);
	}
}
