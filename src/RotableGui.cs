using UnityEngine;

[ExecuteInEditMode]
public class RotableGui : MonoBehaviour {
	public SteeringWheel steeringWheelScript;  // variable secondaire pour extraire infos SteeringWheel
	public Texture2D texture;					// sprite png de l'objet graphique (secondaire)
	public Color color;							// couleur de l'image sur le volant
	public float angle; 						// angle à tourner
	public Vector2 size;						// taille de la texture 
	
	public AlignmentScreenpoint ScreenpointToAlign;  // emplacement sélectionner
	public Vector2 relativePosition;				 // position relative a l'emplacement selectionné
	private Vector2 pos;
	private Rect rect;
	private Vector2 pivot;
	private float Scale;
	private float XDecal;   // position par rapport a l'axe des X
	public string trabado;  // si on a fay un rotation complet ( retour a 0 )

	// initialise les variables
	public RotableGui () {
		color = Color.white;
		size = new Vector2(250,250);
		ScreenpointToAlign = AlignmentScreenpoint.TopLeft;
		relativePosition = new Vector2(10,10);
		pos = new Vector2(0,0);
		trabado = string.Empty;

	}
	
	
	// redimentionne les ressources avant l'affichage
	// (exemple des boutons ) [ que s'affiche en propotion pareil sur tous les écrans ]
	public virtual void Start()
	{
		// The wheel is 128/480 of the screen width and square. On a 960-wide screen it is 256
		// pixels.
		size.x = Screen.width * 128 / 480;
		size.y = size.x;

		XDecal = size.x;

		pivot = new Vector2(XDecal / 2 ,XDecal / 2);

		// Places the wheel centre about half its size from the chosen corner; the 10 / size.x term
		// is a fraction of a pixel.
		relativePosition = new Vector2( size.x / 2 + 10 / size.x , -( size.x / 2 + 10 / size.x )); // Position relativa

		// The second call overwrites the first, so SteeringWheel keeps the half-size pivot.
		steeringWheelScript.resetPivot (new Vector2(size.x,size.y));
		steeringWheelScript.resetPivot(pivot);

		UpdateSettings();
	}
	
	public virtual void UpdateSettings()
	{
		Vector2 originPoint = new Vector2(0,0);
		switch(ScreenpointToAlign)
		{
		case AlignmentScreenpoint.TopLeft:
			originPoint = new Vector2(0,0);
			break;
		case AlignmentScreenpoint.TopMiddle:
			originPoint = new Vector2(Screen.width/2,0);
			break;
		case AlignmentScreenpoint.TopRight:
			originPoint = new Vector2(Screen.width,0);
			break;
		case AlignmentScreenpoint.LeftMiddle:
			originPoint = new Vector2(0,Screen.height/2);
			break;
		case AlignmentScreenpoint.RightMiddle:
			originPoint = new Vector2(Screen.width,Screen.height/2);
			break;
		case AlignmentScreenpoint.BottomLeft:
			originPoint = new Vector2(0,Screen.height);
			break;
		case AlignmentScreenpoint.BottomMiddle:
			originPoint = new Vector2(Screen.width/2,Screen.height);
			break;
		case AlignmentScreenpoint.BottomRight:
			originPoint = new Vector2(Screen.width,Screen.height);
			break;
		default: // CenterMiddle
			originPoint = new Vector2(Screen.width/2,Screen.height/2);
			break;
		}
		pos = originPoint + relativePosition;
		rect = new Rect(pos.x-size.x*0.5f, pos.y-size.y*0.5f, size.x, size.y);
		// The pivot is the rect centre, so the texture turns around its own middle.
		pivot = new Vector2(rect.xMin+rect.width*0.5f , rect.yMin+rect.height*0.5f);
	}

	
	public virtual void OnGUI()
	{
		float lastAngle = angle;
		angle = - steeringWheelScript.angle;

		trabado = null;

		// A jump of over 180 degrees in one frame means the wheel wrapped around. The old angle is
		// kept and the side is flagged so SteeringWheel can react.
		if(lastAngle - angle > 180)
		{
			trabado = "derecha";
			angle = lastAngle;
		}
		
		if(angle - lastAngle > 180)
		{
			trabado = "izquierda";
			angle = lastAngle;
		}





		// The matrix is saved so the rotation affects only the wheel drawing.
		Matrix4x4 temp = GUI.matrix;
		GUIUtility.RotateAroundPivot(-angle, pivot);
		GUI.color = color;
		// In gyro mode nothing is drawn, and GUI.matrix and GUI.color are not restored here.
		if (steeringWheelScript.mode == "gyro")
				return;

		GUI.DrawTexture(rect, texture);
		GUI.matrix = temp;	
	}
}

public enum AlignmentScreenpoint{			// option des emplacements de l'image
	
	CenterMiddle,
	TopLeft,
	TopMiddle,
	TopRight,
	LeftMiddle,
	RightMiddle,
	BottomLeft,
	BottomMiddle,
	BottomRight
}
