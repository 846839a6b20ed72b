using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public Parking parking;
	public Vitesse boite;
	public lookatParking fleche;	// la fleche qui montre le parking
	public bool gameEnded;
	public float delay = 3;

	public virtual void Start () {
		boite.StartBoite ();
		fleche.changeTarget (parking.transform);
		fleche.StartLook ();
	}

	/// <summary>
	/// Sent by Spoted once the player reaches the parking's approach: the parking counts from then on.
	/// </summary>
	public virtual void Spotted () {
		parking.StartParking ();
	}

	public virtual IEnumerator Win () {
		gameEnded = true;
		Debug.Log ("Level won");
		yield return new WaitForSeconds (delay);
		Application.LoadLevel ("Home");
	}
}
