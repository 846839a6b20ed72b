using UnityEngine;

public class Pedal : MonoBehaviour {

	public int valeur;              // variable de sortie (booleen)
	public bool avant;              // option pour savoir si la fleche est devant ou non soit arriere

	// Use this for initialization
	public Pedal () {
        
		avant = true;           // par defaut avant

	}
	
	// Update is called once per frame
	public virtual void Update () {
        
		// Reset each frame: valeur holds 1 only for frames where the pedal is pressed.
		valeur = 0;

		
		// Idle pedals are dimmed to alpha 0.15 and shown at full alpha while pressed.
		Color nColor = guiTexture.color;
		nColor.a = 0.15f;
		guiTexture.color = nColor;

        
		// avant selects the key: Up arrow for the forward pedal, Space otherwise.
		if (avant) {
			
			if(Input.GetKey(KeyCode.UpArrow)) {

				Color nColor1 = guiTexture.color;
				nColor1.a = 1;
				guiTexture.color = nColor1;

				valeur = 1;
				
			}
		} else {
			
			if(Input.GetKey(KeyCode.Space)) {
				
				Color nColor2 = guiTexture.color;
				nColor2.a = 1;
				guiTexture.color = nColor2;
				
				valeur = 1;
				
			}
		}
		
		// Touches are checked only on Android and iOS; other platforms use the left mouse button
		// over the pedal.
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ) {
			for(int i = 0; i<Input.touches.Length; i++) {
				if(guiTexture.HitTest(Input.touches[i].position)) {
					
					Color nColor3 = guiTexture.color;
					nColor3.a = 1;
					guiTexture.color = nColor3;

					valeur = 1;
				}
			}
		}
		else
		{
			if(Input.GetMouseButton(0)) {
				if(guiTexture.HitTest(Input.mousePosition)) {
					
					Color nColor3 = guiTexture.color;
					nColor3.a = 1;
					guiTexture.color = nColor3;

					valeur = 1;
				}
			}
		}
	}
}
