using UnityEngine;

public class Narr_Switch : MonoBehaviour {
	public AudioClip[] story;
	
	//Plays narration n (1..3) on this object's AudioSource.
	public void PlayStory(int n)
	{
		audio.clip = story[n - 1];
		audio.Play();
	}
	
	public void StopStory()
	{
		audio.Stop();
	}
}
