using UnityEngine;

public class CarControl : MonoBehaviour {

	public WheelCollider FrontLeftWheel;	// les roues avant braquent
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;		// les roues arriere entrainent
	public WheelCollider RearRightWheel;
	public Pedal pedalAvant;				// pedale avant (avant true)
	public Pedal pedalArriere;				// pedale arriere (avant false)
	public PedalFrein frein;
	public SteeringWheel volant;
	public BtDirection flecheGauche;		// positif false
	public BtDirection flecheDroite;		// positif true
	public Vitesse boite;
	public float engineTorque = 150;
	public float maxSteerAngle = 30;
	public float brakeTorque = 1000;
	public bool emergencyBrake;				// frein tenu par la boite pendant un changement de rapport

	// Update is called once per frame, only while this vehicle is the active one
	public virtual void Update () {

		float torque = (pedalAvant.valeur - pedalArriere.valeur) * boite.gear * engineTorque;
		RearLeftWheel.motorTorque = torque;
		RearRightWheel.motorTorque = torque;

		// The steering wheel reaches +-180 (positive is right); the arrows steer at full lock.
		float steer = volant.angle / 180 * maxSteerAngle + (flecheDroite.valeur - flecheGauche.valeur) * maxSteerAngle;
		steer = Mathf.Clamp(steer, -maxSteerAngle, maxSteerAngle);
		FrontLeftWheel.steerAngle = steer;
		FrontRightWheel.steerAngle = steer;

		float brake = (frein.brake == 1 || emergencyBrake) ? brakeTorque : 0;
		FrontLeftWheel.brakeTorque = brake;
		FrontRightWheel.brakeTorque = brake;
		RearLeftWheel.brakeTorque = brake;
		RearRightWheel.brakeTorque = brake;
	}

	// messages de Vitesse
	public virtual void EmergencyBrake () {
		emergencyBrake = true;
	}

	public virtual void UnBrake () {
		emergencyBrake = false;
	}
}
