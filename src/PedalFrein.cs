/*
 * Sets brake to 1 for any frame in which the on-screen brake is touched or clicked, or Space is
 * held, and brightens the texture while pressed.
 */
using UnityEngine;

public class PedalFrein : MonoBehaviour {

	public int brake;

	// Update is called once per frame
	public virtual void Update () {
     
        
		// Resetting every frame means brake stays 1 only while input is held, and the texture
		// falls back to alpha 0.2.
		brake = 0;

		Color nColor = guiTexture.color;
		nColor.a = 0.2f;
		guiTexture.color = nColor;



		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for(int i = 0; i<Input.touches.Length; i++) {
				if(guiTexture.HitTest(Input.touches[i].position)) {
					
					Color nColor3 = guiTexture.color;
					nColor3.a = 0.35f;
					guiTexture.color = nColor3;

					brake = 1;

				}
			}
		}
		else
		{
			if(Input.GetMouseButton(0)) {
				if(guiTexture.HitTest(Input.mousePosition)) {
					
					Color nColor3 = guiTexture.color;
					nColor3.a = 0.35f;
					guiTexture.color = nColor3;

					brake = 1;
				}
			}
			
			// Space counts only on non-mobile platforms, whether or not the mouse is pressed.
			if(Input.GetKey(KeyCode.Space)) {
				
				Color nColor3 = guiTexture.color;
				nColor3.a = 0.35f;
				guiTexture.color = nColor3;
				
				brake = 1;
				
			}
		}
	}


}
