using UnityEngine;

public class CameraTarget : MonoBehaviour {

	// Sent by Vitesse: 0 forward, 180 for reverse.
	public virtual void SwitchDirection (int angle) {
		transform.rotation = Quaternion.Euler (0, angle, 0);
	}
}
