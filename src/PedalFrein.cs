using UnityEngine;

public class PedalFrein : MonoBehaviour {

	public int brake;

	// Update is called once per frame
	public virtual void Update () {
     
        
		// brake is 1 only in frames where the button is held.
		brake = 0;

		// The brake stays faint: alpha 0.2 idle, 0.35 pressed.
		float alpha = 0.2f;
		Color nColor = guiTexture.color;
		nColor.a = alpha;
		guiTexture.color = nColor;



		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for(int i = 0; i<Input.touches.Length; i++) {
				if(guiTexture.HitTest(Input.touches[i].position)) {
					
					float alpha3 = 0.35f;
					Color nColor3 = guiTexture.color;
					nColor3.a = alpha3;
					guiTexture.color = nColor3;

					brake = 1;

				}
			}
		}
		else
		{
			if(Input.GetMouseButton(0)) {
				if(guiTexture.HitTest(Input.mousePosition)) {
					
					float alpha3 = 0.35f;
					Color nColor3 = guiTexture.color;
					nColor3.a = alpha3;
					guiTexture.color = nColor3;

					brake = 1;
				}
			}
			
			// Space brakes only off mobile, since the keyboard branch sits in the desktop path.
			if(Input.GetKey(KeyCode.Space)) {
				
				float alpha3 = 0.35f;
				Color nColor3 = guiTexture.color;
				nColor3.a = alpha3;
				guiTexture.color = nColor3;
				
				brake = 1;
				
			}
		}
	}


}
