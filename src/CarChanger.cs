/*
 * Lets the player drive one of three vehicles at a time by enabling only that vehicle's CarControl
 * and pointing the orbit camera at it. Start finds the camera by its "MainCamera" tag and leaves
 * only the car's control enabled. After that, each OnGUI button press sets the three enabled
 * flags, the camera target and the orbit distance together.
 */
using UnityEngine;


[System.Serializable]

public class CarChanger : MonoBehaviour {

	public GameObject bus;
	public GameObject car;
	public GameObject polCar;
	public GameObject cam;
	public MouseOrbit cameraScript;
	public CarControl carScript;
	public CarControl busScript;
	public CarControl polScript;

	public virtual void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		cameraScript = (MouseOrbit) cam.GetComponent(typeof(MouseOrbit));
		// Start leaves the camera's target as set in the scene; only the distance is set here, and
		// 7 matches the car's distance used by the Car button.
		cameraScript.distance = 7;

		carScript = (CarControl) car.GetComponent(typeof(CarControl));
		busScript = (CarControl) bus.GetComponent(typeof(CarControl));
		busScript.enabled = false;

		polScript = (CarControl) polCar.GetComponent(typeof(CarControl));
		polScript.enabled = false;
	}
	
	public virtual void Update () {
	}

	public virtual void OnGUI () {
		// Each button enables one control script and disables the other two, so one vehicle
		// responds to input after any press.
		if (GUI.Button (new Rect (150,50,100,20), "Car")) {
			polScript.enabled = false;
			carScript.enabled = true;
			busScript.enabled = false;
			cameraScript.target = car.transform;
			cameraScript.distance = 7;
	    }
	    if (GUI.Button (new Rect (150,80,100,20), "Bus")) {
			polScript.enabled = false;
			carScript.enabled = false;
			busScript.enabled = true;
			cameraScript.target = bus.transform;
			// The bus is orbited from 12 units, farther than the 7 used for either car.
			cameraScript.distance = 12;
	    }
	    if (GUI.Button (new Rect (150,110,100,20), "Police Car")) {
			polScript.enabled = true;
			carScript.enabled = false;
			busScript.enabled = false;
			cameraScript.target = polCar.transform;
			cameraScript.distance = 7;
	    }
	}
}
