/*
 * Fades this mesh's material from transparent to opaque after delay seconds, plays the jingle at
 * the origin then, and loads Home delay seconds after the fade ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FadeLoog : MonoBehaviour {

	public float delay = 3;
	public Material shaderLogo;
	private MeshRenderer LogoRenderer;
	public AudioClip djingle;

	public IEnumerator Start () {
	
		LogoRenderer = gameObject.GetComponent<MeshRenderer>();
		Color startColor = LogoRenderer.material.color;
		startColor.a = 0;
		LogoRenderer.material.color = startColor;
		InvokeRepeating("fadeLogo",delay,0.01f);

		yield return new WaitForSeconds(delay);

		AudioSource.PlayClipAtPoint(djingle, new Vector3(0,0,0));
	}

	public void fadeLogo(){

		if(LogoRenderer.material.color.a < 1){

			Color fadeColor = LogoRenderer.material.color;
			// Adding 0.01 per call, the fade from 0 to 1 takes about 100 calls.
			fadeColor.a += 0.01f;
			LogoRenderer.material.color = fadeColor;

		}else{
		
			// Cancelling stops later ticks from starting loadHome again.
			CancelInvoke("fadeLogo");

			StartCoroutine(loadHome());

		}

	}

	public IEnumerator loadHome(){

		yield return new WaitForSeconds(delay);

		Debug.Log("Load Home Page");

		Application.LoadLevel("Home");

	}
}
