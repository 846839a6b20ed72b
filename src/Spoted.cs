/*
 * When the player enters, it notifies LevelManager with Spotted and destroys the parent object.
 */
using UnityEngine;

public class Spoted : MonoBehaviour {

	public virtual void OnTriggerEnter (Collider other) {

		if (other.tag == "Player") {
		
			GameObject.Find("LevelManager").SendMessage("Spotted");
			
			Destroy(transform.parent.gameObject);
			
		}
	}
	

}
