/*
 * Toggles between forward and reverse when the GUITexture is tapped or clicked, or when X or the
 * "Boite" button is used. Each toggle flips palancaReversa, sets gear to 1 or -1 and swaps the
 * texture. It also sends SwitchDirection with 0 or 180 to the object named "CameraTarget". It then
 * starts ChangeRapport, which holds the car on the emergency brake for one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Vitesse : MonoBehaviour {

	public Texture2D texturaForward;
	public Texture2D texturaReverse;
	public GUITexture gTexture;
	/// <summary>
	/// Holds 1 for forward and -1 for reverse, always set alongside palancaReversa.
	/// </summary>
	public int gear = 1;
	public bool palancaReversa;
	public GameObject car;
	
	/// <summary>
	/// StartBoite is not a Unity callback name, so these lookups run only when something calls it.
	/// Until then, gTexture and car hold only what the inspector gave them.
	/// </summary>
	public virtual void  StartBoite (){
		gTexture = (GUITexture) GetComponent(typeof(GUITexture));
		car = GameObject.Find("Car");
	}
	
	/// <summary>
	/// Sends EmergencyBrake, waits one second of scaled game time, then sends UnBrake to the same
	/// object.
	/// </summary>
	public virtual IEnumerator  ChangeRapport (){
		
		car.SendMessage("EmergencyBrake");
		yield return new WaitForSeconds(1);
		car.SendMessage("UnBrake");
	}
	
	public virtual void  Update (){
		
		// iPhone and Android read touches; every other platform reads the mouse and keyboard
		// instead.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ){
	        Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++) {					
            	if(gTexture.HitTest(touches[i].position)) 
               	if(touches[i].phase == TouchPhase.Ended) {
					if (palancaReversa){    
						palancaReversa = false;
						gTexture.texture= texturaForward;
						gear= 1;
        				GameObject.Find("CameraTarget").SendMessage("SwitchDirection", 0);
						StartCoroutine(ChangeRapport());
					} else {   
						gear = -1;    
						palancaReversa = true;       
						gTexture.texture= texturaReverse;
						StartCoroutine(ChangeRapport());
        				GameObject.Find("CameraTarget").SendMessage("SwitchDirection", 180);
					}
                }
			}
		}
		else{
		  // GetMouseButtonDown is true only in the frame the button goes down, so holding the
		  // button does not keep toggling.
		  if (Input.GetMouseButtonDown(0)){ 
				if(gTexture.HitTest( Input.mousePosition)) {
					if (palancaReversa){    
						palancaReversa = false;
						gear= 1;
						gTexture.texture= texturaForward;
						StartCoroutine(ChangeRapport());
        				GameObject.Find("CameraTarget").SendMessage("SwitchDirection", 0);
					} else {       
						palancaReversa = true;       
						gTexture.texture= texturaReverse;
						gear = -1;
						StartCoroutine(ChangeRapport());
        				GameObject.Find("CameraTarget").SendMessage("SwitchDirection", 180);
					}
				}
			}
			// With ||, pressing X and releasing "Boite" in the same frame toggles once. A click on
			// the texture in that same frame toggles a second time.
			if(Input.GetKeyDown(KeyCode.X) || Input.GetButtonUp("Boite")){ 
				if (palancaReversa){    
					palancaReversa = false;
					gear= 1;
					gTexture.texture= texturaForward;
					StartCoroutine(ChangeRapport());
	        		GameObject.Find("CameraTarget").SendMessage("SwitchDirection", 0);
				} else {       
					palancaReversa = true;       
					gTexture.texture= texturaReverse;
					gear = -1;
					StartCoroutine(ChangeRapport());
	        		GameObject.Find("CameraTarget").SendMessage("SwitchDirection", 180);
				}
			}
		}
	}
}
