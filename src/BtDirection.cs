using UnityEngine;

public class BtDirection : MonoBehaviour {

	public int valeur;				// variable de sortie (booleen)
	public bool positif;			// option pour savoir si la fleche est positif ou non

	// Use this for initialization
	public BtDirection () {
        
		positif = true;           // par defaut positif

	}
	
	// Update is called once per frame
	public virtual void Update () {

		// Reset each frame: valeur is 1 only while a key, click or touch holds the arrow down
		// during this frame.
		valeur = 0;
        
		// Idle arrows are dimmed to alpha 0.15; any active input raises alpha to 1 below.
		Color nColor = guiTexture.color;
		nColor.a = 0.15f;
		guiTexture.color = nColor;


		// positif picks which arrow key drives this button: right when true, left when false.
		if (positif) {

			if(Input.GetKey(KeyCode.RightArrow)) {
				
				Color nColor1 = guiTexture.color;
				nColor1.a = 1;
				guiTexture.color = nColor1;

				valeur = 1;
				
			}

		} else {

			if(Input.GetKey(KeyCode.LeftArrow)) {
				
				Color nColor1 = guiTexture.color;
				nColor1.a = 1;
				guiTexture.color = nColor1;

				valeur = 1;
				
			}
		}


		// On phones every touch is tested, so one finger anywhere on the button is enough;
		// elsewhere only the left mouse button counts.
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ) {
			for(int i = 0; i<Input.touches.Length; i++) {
				if(guiTexture.HitTest(Input.touches[i].position)) {
					
					Color nColor1 = guiTexture.color;
					nColor1.a = 1;
					guiTexture.color = nColor1;

					valeur = 1;
				}
			}
		}
		else
		{
			if(Input.GetMouseButton(0)) {
				if(guiTexture.HitTest(Input.mousePosition)) {
					
					Color nColor1 = guiTexture.color;
					nColor1.a = 1;
					guiTexture.color = nColor1;

					valeur = 1;
				}
			}
		}
	}
}
