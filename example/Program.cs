/*
 * Builds a splash scene and runs frames until one of its scripts asks for the Home level, then
 * builds the driving scene and answers each line of standard input. For each line it sets the
 * input, runs one or more frames and prints the active vehicle's state. New places every object at
 * a world position, and Gui, Wheel and Visual add components to it. Level wires one shared set of
 * GUI controls into every vehicle. Status finds objects by the names and tag that Level gives
 * them, so a rename in Level must be matched there.
 */
using System;
using System.Linq;
using UnityEngine;

// The host's part, which Unity plays in the game: builds the scenes as Unity would load them and
// runs one frame for each line of typed input.
public static class Program {

	public static void Main () {
		Splash ();
		// Application.LoadLevel only records the name, so this loop ends only when a splash
		// behaviour asks for Home, and Level then builds that scene itself.
		while (Application.loadedLevelName != "Home")
			PlayerLoop.Frame ();
		Level ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.WriteLine (Step (line));
	}

	static GameObject New (string name, float x, float y, float z, Transform parent = null) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, z);
		// Positions are world coordinates: the parent only lists the object among its children, so
		// the object is destroyed with the parent but does not move with it.
		g.transform.parent = parent;
		return g;
	}

	public static void Splash () {
		PlayerLoop.Clear ();
		GameObject logo = New ("Logo", 0, 0, 0);
		logo.AddComponent<MeshRenderer> ().sharedMaterial = new Material { name = "Logo" };
		logo.AddComponent<FadeLoog> ().djingle = new AudioClip { name = "Jingle" };
	}

	// a GUITexture laid out for 480x320
	static GameObject Gui (string name, float x, float y, float width, float height) {
		GameObject g = New (name, 0, 0, 0);
		g.AddComponent<GUITexture> ().pixelInset = new Rect (x, y, width, height);
		g.AddComponent<ResizeGUI> ();
		return g;
	}

	static WheelCollider Wheel (GameObject body, string side, float x, float z) {
		Vector3 p = body.transform.position;
		// The offset is added to the body's position by hand, so the Bus at x 10 gets its FL wheel
		// at (9, 0.6, 1.5); from height 0.6, GetGroundHit's downward ray, which reaches radius
		// plus suspension, 0.8, meets the ground.
		return New (body.name + " " + side, p.x + x, 0.6f, p.z + z, body.transform).AddComponent<WheelCollider> ();
	}

	static WheelAlignment Visual (WheelCollider collider, GameObject skid) {
		WheelAlignment wheel = New (collider.name + " Visual", 0, 0, 0, collider.transform).AddComponent<WheelAlignment> ();
		wheel.CorrespondingCollider = collider;
		wheel.SlipPrefab = skid;
		return wheel;
	}

	public static void Level () {
		PlayerLoop.Clear ();
		// the GUI first, so that the vehicles read this frame's controls
		Gui ("Background", -240, -160, 480, 320).transform.position = new Vector3 (0.5f, 0.5f, 0);
		// At position zero a texture's HitTest rect is its inset in pixels from the bottom left,
		// so Accelerateur covers x 400 to 464 and y 10 to 106; the background's position of one
		// half shifts it by 240 and 160, so it covers the whole 480 by 320 screen.
		Pedal avant = Gui ("Accelerateur", 400, 10, 64, 96).AddComponent<Pedal> ();
		Pedal arriere = Gui ("Recul", 330, 10, 64, 96).AddComponent<Pedal> ();
		arriere.avant = false;
		PedalFrein frein = Gui ("Frein", 260, 10, 64, 64).AddComponent<PedalFrein> ();
		BtDirection gauche = Gui ("Gauche", 300, 250, 48, 48).AddComponent<BtDirection> ();
		gauche.positif = false;
		BtDirection droite = Gui ("Droite", 360, 250, 48, 48).AddComponent<BtDirection> ();
		Vitesse boite = Gui ("Vitesse", 420, 150, 48, 64).AddComponent<Vitesse> ();
		boite.texturaForward = new Texture2D { name = "Forward" };
		boite.texturaReverse = new Texture2D { name = "Reverse" };
		GameObject volant = New ("Volant", 0, 0, 0);
		SteeringWheel steering = volant.AddComponent<SteeringWheel> ();
		RotableGui drawn = volant.AddComponent<RotableGui> ();
		steering.rotableGUIScript = drawn;
		drawn.steeringWheelScript = steering;
		drawn.ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;
		drawn.texture = new Texture2D { name = "Volant" };

		GameObject skid = New ("Skid", 0, -10, 0);
		string[] names = { "Car", "Bus", "Police Car" };
		GameObject[] bodies = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject body = bodies[i] = New (names[i], i * 10, 0, 0);
			body.AddComponent<Rigidbody> ().mass = 1000;
			body.AddComponent<Collider> ();
			CarControl control = body.AddComponent<CarControl> ();
			control.FrontLeftWheel = Wheel (body, "FL", -1, 1.5f);
			control.FrontRightWheel = Wheel (body, "FR", 1, 1.5f);
			control.RearLeftWheel = Wheel (body, "RL", -1, -1.5f);
			control.RearRightWheel = Wheel (body, "RR", 1, -1.5f);
			control.pedalAvant = avant;
			control.pedalArriere = arriere;
			control.frein = frein;
			control.volant = steering;
			control.flecheGauche = gauche;
			control.flecheDroite = droite;
			control.boite = boite;
		}
		GameObject car = bodies[0];
		// Only the car carries the Player tag, which EngancheCamion checks, so only the car can
		// hitch the trailer.
		car.tag = "Player";
		CarControl c = car.GetComponent<CarControl> ();
		AntiRollBar front = car.AddComponent<AntiRollBar> ();
		front.WheelL = c.FrontLeftWheel;
		front.WheelR = c.FrontRightWheel;
		AntiRollBar rear = car.AddComponent<AntiRollBar> ();
		rear.WheelL = c.RearLeftWheel;
		rear.WheelR = c.RearRightWheel;
		foreach (WheelCollider w in new[] { c.FrontLeftWheel, c.FrontRightWheel, c.RearLeftWheel, c.RearRightWheel })
			Visual (w, skid);
		for (int i = 1; i <= 4; i++) {
			// The spots sit at the car's corners: 1 at (-1, 0, 2), 2 at (-1, 0, -2), 3 at (1, 0,
			// 2) and 4 at (1, 0, -2).
			GameObject spot = New ("Spot" + i, i < 3 ? -1 : 1, 0, i % 2 == 0 ? -2 : 2, car.transform);
			spot.tag = "SpotVoiture";
			spot.AddComponent<Collider> ();
		}
		car.AddComponent<SceneReset> ();

		// the trailer, whose wheels turn with the car's rear wheels once hitched
		GameObject trailer = New ("Remorque", 0, 0, -10);
		ConfigurableJoint joint = trailer.AddComponent<ConfigurableJoint> ();
		GameObject hitch = New ("Enganche", 0, 0.5f, -7, trailer.transform);
		hitch.AddComponent<Collider> ();
		EngancheCamion enganche = hitch.AddComponent<EngancheCamion> ();
		WheelAlignment left = Visual (Wheel (trailer, "L", -1, 0), skid);
		WheelAlignment right = Visual (Wheel (trailer, "R", 1, 0), skid);
		left.CorrespondingColliderRotation = c.RearLeftWheel;
		right.CorrespondingColliderRotation = c.RearRightWheel;
		foreach (WheelAlignment w in new[] { left, right }) {
			w.acoplado = true;
			w.cfgJoint = joint;
			w.engancheAcoplado = enganche;
		}

		New ("CameraTarget", 0, 1, 0, car.transform).AddComponent<CameraTarget> ();
		GameObject parking = New ("Parking", 0, 0, 30);
		parking.AddComponent<Collider> ();
		GameObject spotter = New ("Spotter", 0, 0, 15);
		GameObject trigger = New ("SpotterTrigger", 0, 0, 15, spotter.transform);
		trigger.AddComponent<Collider> ();
		trigger.AddComponent<Spoted> ();
		lookatParking fleche = New ("Fleche", 0, 3, 0, car.transform).AddComponent<lookatParking> ();
		GameObject ai = New ("AI", 30, 0, 0);
		ai.tag = "AI";
		ai.AddComponent<Collider> ();
		// LevelManager.Start, run in the first frame, calls StartBoite and aims fleche at the
		// parking, so these three fields must be set before any frame runs.
		LevelManager manager = New ("LevelManager", 0, 0, 0).AddComponent<LevelManager> ();
		manager.parking = parking.AddComponent<Parking> ();
		manager.boite = boite;
		manager.fleche = fleche;
		GameObject camera = New ("Main Camera", 0, 2, -7);
		camera.tag = "MainCamera";
		camera.AddComponent<MouseOrbit> ().target = car.transform;
		CarChanger changer = New ("CarChanger", 0, 0, 0).AddComponent<CarChanger> ();
		changer.car = car;
		changer.bus = bodies[1];
		changer.polCar = bodies[2];
	}

	// Keys held (UpArrow, LeftArrow, RightArrow, Space, X), "mouse X Y", "click X Y", "enter A B",
	// "exit A B" (A's collider enters or leaves B's trigger) or "wait S"; then the frames run.
	public static string Step (string line) {
		// Keys and the left button are cleared for each line, so they are held only through that
		// line's frames. The mouse position is kept, so the Mouse X and Mouse Y axes move only in
		// the first frame after a mouse or click.
		Input.keys.Clear ();
		Input.mouseButtons[0] = false;
		int frames = 1;
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < words.Length; i++) {
			if (words[i] == "mouse" || words[i] == "click") {
				Input.mousePosition = new Vector3 (float.Parse (words[i + 1]), float.Parse (words[i + 2]), 0);
				// A click on two lines in a row counts as one press, since the button still reads
				// as down from the last frame; a line without click must come between two clicks.
				Input.mouseButtons[0] = words[i] == "click";
				i += 2;
			} else if (words[i] == "enter" || words[i] == "exit") {
				string message = words[i] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				GameObject a = GameObject.Find (words[i + 1]), b = GameObject.Find (words[i + 2]);
				// The trigger object b gets a's Collider first, then a gets b's. For a vehicle,
				// GetComponent finds the body's plain Collider, since the wheels are child
				// objects. For example, "enter Car Enganche" passes the car's collider, tagged
				// Player, so the trailer is hitched.
				b.SendMessage (message, a.GetComponent<Collider> (), SendMessageOptions.DontRequireReceiver);
				a.SendMessage (message, b.GetComponent<Collider> (), SendMessageOptions.DontRequireReceiver);
				i += 2;
			} else if (words[i] == "wait")
				frames = (int)Math.Round (float.Parse (words[++i]) / Time.deltaTime);
			else
				Input.keys.Add ((KeyCode)Enum.Parse (typeof(KeyCode), words[i]));
		}
		for (int f = 0; f < frames; f++)
			PlayerLoop.Frame ();
		return Status ();
	}

	public static string Status () {
		CarControl c = new[] { "Car", "Bus", "Police Car" }.Select (n => GameObject.Find (n).GetComponent<CarControl> ()).First (k => k.enabled);
		MouseOrbit orbit = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<MouseOrbit> ();
		LevelManager manager = GameObject.Find ("LevelManager").GetComponent<LevelManager> ();
		return string.Format ("vehicle={0} gear={1} wheel={2:0.0} steer={3:0.0} motor={4} brake={5} camera={6} distance={7} ended={8} level={9}",
			c.name, c.boite.gear, c.volant.angle, c.FrontLeftWheel.steerAngle, c.RearLeftWheel.motorTorque,
			c.FrontLeftWheel.brakeTorque, orbit.target.name, orbit.distance, manager.gameEnded, Application.loadedLevelName);
	}
}
