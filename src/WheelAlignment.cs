using UnityEngine;

public class WheelAlignment : MonoBehaviour {

	
	public ConfigurableJoint cfgJoint;			// variable pour le joint
	public bool acoplado;						// provisoire
	public EngancheCamion engancheAcoplado;		// provisoire
	public WheelCollider CorrespondingCollider;	// le colider qui correspond pour cette roue
	public WheelCollider CorrespondingColliderRotation; // le colider qui correspond pour cette roue pour le braquage
	public GameObject SlipPrefab;				// particule pour simuler le derapage
	public float RotationValue;					// valeur de rotation actuelle des roues

	// Use this for initialization
	public WheelAlignment () { }

	public virtual void Start () {  

		// Without a trailer, steering follows this wheel's own collider.
		if (!acoplado)
			CorrespondingColliderRotation = CorrespondingCollider;  // pour braquer seul la voiture et non la rmorque
	}
	
	public virtual void Update () {

		RaycastHit hit ;

		Vector3 raycastOrigin = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center); // sa position


		// this is what actually defines the position, by raycasting down from the wheel collider center
		if (Physics.Raycast(raycastOrigin, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)){
			// The wheel sits one radius above the ground hit. With no hit it hangs at full
			// suspension drop.
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}else{
			transform.position = raycastOrigin - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
	
		// this just sets the rotation of the wheel to match the collider rotation
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0);
		
		if (cfgJoint)
		{
			// A hitched trailer spins from the car's collider, and its joint is locked along z.
			if (acoplado && engancheAcoplado.enganchado)
			{
				// rpm times 6 converts to degrees per second, since one turn is 360 degrees and a
				// minute is 60 seconds.
				RotationValue = RotationValue + ( CorrespondingColliderRotation.rpm * 6 ) * Time.deltaTime;   // le calcul pour la rotation des roues
				cfgJoint.zMotion = ConfigurableJointMotion.Locked;
			}
			else
			{
				RotationValue = RotationValue + ( CorrespondingCollider.rpm * 6 ) * Time.deltaTime;				// le calcul pour la rotation des roues
				cfgJoint.zMotion = ConfigurableJointMotion.Free;
				// An unhitched trailer wheel is braked with 1000 torque, and the joint's z motion
				// is left free.
				CorrespondingCollider.brakeTorque = 1000;
			}
		}
		else
		{
			RotationValue = RotationValue + ( CorrespondingCollider.rpm * 6 ) * Time.deltaTime;				// le calcul pour la rotation des roues
		}
		
		WheelHit CorrespondingGroundHit;
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		
		// Each frame with |sidewaysSlip| above 1.5 spawns a new skid effect, and nothing here
		// destroys them.
		if (Mathf.Abs( CorrespondingGroundHit.sidewaysSlip) >1.5f && SlipPrefab) // quand la valeur netteint 1.5 et la particule est pas vide
			Instantiate(SlipPrefab,CorrespondingGroundHit.point,Quaternion.identity); // on l'instancie
		
	}
}
