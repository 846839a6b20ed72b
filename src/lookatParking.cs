/*
 * Once StartLook has been called, turns this object every frame to face the object whose transform
 * was last passed to changeTarget.
 */
using UnityEngine;


[System.Serializable]

public class lookatParking : MonoBehaviour {

	private GameObject parking;
	
	private bool IsStarted;
		
	public virtual void  StartLook (){
		IsStarted = true;
	}
	
	public virtual void  changeTarget ( Transform t ){
		parking = t.gameObject;
	}
	
	public virtual void  Update (){
		if(IsStarted)
			this.transform.LookAt(parking.transform);
	}
}
