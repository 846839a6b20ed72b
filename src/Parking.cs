/*
 * Counts the spot markers that sit inside the parking trigger. Once four are inside and the car
 * has nearly stopped, it declares the level won through the level manager.
 */
using UnityEngine;

public class Parking : MonoBehaviour {

	public int spotplacer ;	
	public GameObject theCar;
	public LevelManager lvlmanager;
	public bool isParked;


	public virtual void StartParking () {

		Debug.Log ("Message recu par le parking");

		theCar = GameObject.Find ("Car");

		lvlmanager = GameObject.Find ("LevelManager").GetComponent (typeof(LevelManager)) as LevelManager;
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// isParked keeps Win from starting again on later frames. StartParking must run before
		// this check, because theCar and lvlmanager are looked up there.
		if (spotplacer == 4 && !isParked) {
			
				if (theCar.transform.rigidbody.velocity.magnitude < 0.01f && !lvlmanager.gameEnded) {
				
				isParked = true;

				StartCoroutine (lvlmanager.Win ());

					
		
				}
				
				

		} 



	
	}


	public virtual void OnTriggerEnter(Collider other) {
		if (other.tag == "SpotVoiture") {
			other.gameObject.transform.localScale = new Vector3 (0.15f, 15, 0.15f);
			// Enter and exit keep spotplacer equal to the number of markers inside, and each
			// counted marker is stretched to height 15.
			spotplacer = spotplacer + 1;

		}
	

	}



	public virtual void OnTriggerExit(Collider other) {
		if (other.tag == "SpotVoiture") {

			other.gameObject.transform.localScale = new Vector3 (0.15f, 1, 0.15f);
			spotplacer = spotplacer - 1;
		
		}
		
		
	}
}
