using UnityEngine;

public class SteeringWheel : MonoBehaviour {

	public RotableGui rotableGUIScript;    // variable secondaire pour extraire infos RotableGUI
	public float angle;						// angle à tourner pour l'objet rotatif ( changloblog )
	public Vector2 pivotPoint;				// point de pivot pour effecteur l'angle de rotation
	public Touch finger;					// position du doight sur le volant
    public string mode;                    // le type de controle

	public SteeringWheel () { 
    
    }

    public virtual void Start () {
    
    
    }

    // permet de changer de type de controle pendant l'execution
    public virtual void setMode (string md) {
        mode = md;
    }

    // reinitialise le point de pivot
    public virtual void resetPivot (Vector2 v) {
        pivotPoint = v;
    }
	
	public virtual void Update() {
		
		if(string.IsNullOrEmpty(rotableGUIScript.trabado))
		{
			// With no wrap flag the wheel eases back toward 0 at a rate of 4 per second.
			angle = Mathf.Lerp(angle, 0, 4 * Time.deltaTime);
		} else if(rotableGUIScript.trabado == "derecha")
		{
			// After a wrap the angle restarts near ±180 instead of lerping from its current value.
			angle = Mathf.Lerp(-180, 0, 4 * Time.deltaTime);
		} else if(rotableGUIScript.trabado == "izquierda")
		{
			angle = Mathf.Lerp(180, 0, 4 * Time.deltaTime);
		}



		
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				// Arrow keys ease toward ±270 slowly, at 0.5 per second, and this adds to the pull
				// back toward 0 above.
				angle = Mathf.Lerp(angle, -270 , 0.5f * Time.deltaTime);
			}
	
			if (Input.GetKey(KeyCode.RightArrow))
			{
				angle = Mathf.Lerp( angle, 270 , 0.5f * Time.deltaTime);
			}
		}
		
		// Gyro overrides every other input: tilt x in -1..1 maps to -180..180 degrees.
		if (mode == "gyro")
		{
			Debug.Log("jhe susis en mode gyro");
			angle = Input.acceleration.x * 180;
		}
        else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            // pour mobiles 
            for (int i = 0; i < Input.touches.Length; i++) {
                // Only touches inside a box twice the wheel size from the bottom-left screen
                // corner steer the wheel.
                if (Input.touches[i].position.x > 0) // verifie pour voir si pas pour dehors du volant
                    if (Input.touches[i].position.x < rotableGUIScript.size.x * 2)
                        if (Input.touches[i].position.y > 0)
                            if (Input.touches[i].position.y < rotableGUIScript.size.y * 2) {

                                // Vector2.Angle is unsigned, 0..180, so the sign comes from which
                                // side of the pivot the touch is on. Left of the pivot gives a
                                // negative angle.
                                if (Input.touches[i].position.x < pivotPoint.x) {
                                    angle = -Vector2.Angle(new Vector2(0, 1), Input.touches[i].position - pivotPoint);
                                } else {
                                    angle = Vector2.Angle(new Vector2(0, 1), Input.touches[i].position - pivotPoint);
                                }
                            }

            }
        } else {
            // comme sur pc
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2)) {
                // Any mouse button drags the wheel, within the same box twice the wheel size from
                // the corner.
                if (Input.mousePosition.x > 0) // verifie pour voir si pas pour dehors du volant
                    if (Input.mousePosition.x < rotableGUIScript.size.x * 2)
                        if (Input.mousePosition.y > 0)
                            if (Input.mousePosition.y < rotableGUIScript.size.y * 2) {

                                if (Input.mousePosition.x < pivotPoint.x) {
                                    angle = -Vector2.Angle(new Vector2(0, 1), (Vector2)Input.mousePosition - pivotPoint);
                                } else {
                                    angle = Vector2.Angle(new Vector2(0, 1), (Vector2)Input.mousePosition - pivotPoint);
                                }
                            }
            }
        }
	}
}
