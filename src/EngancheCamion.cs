using UnityEngine;

public class EngancheCamion : MonoBehaviour {

	public bool enganchado;		// la remorque est accrochee

	// the vehicle backs onto the hitch
	public virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Player")
			enganchado = true;
	}
}
