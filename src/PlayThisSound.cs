/*
 * Start caches this object's AudioSource, which playThisSound then plays.
 */
using UnityEngine;

public class PlayThisSound : MonoBehaviour {

	AudioSource sound;

	// Use this for initialization
	public virtual void Start () {
		sound = transform.GetComponent (typeof(AudioSource)) as AudioSource;
	}
	
	public virtual void playThisSound () {
		sound.Play ();
	}
	 
}
