/*
 * Clicking this object's collider plays the effect sound once, then the Wriggle animation.
 */
using UnityEngine;

public partial class Ani_Wriggle : MonoBehaviour {
	public AudioClip effectSound;

	public void OnMouseDown () 
	{
		audio.PlayOneShot(effectSound);
		animation.Play("Wriggle");  
	}
}
