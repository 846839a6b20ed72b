/*
 * Reloads the scene at build index 0 whenever a collider whose object is tagged "AI" enters this
 * trigger.
 */
using UnityEngine;

[System.Serializable]

public class SceneReset : MonoBehaviour {

	
    public  SceneReset (){}
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider other ){
		if(other.gameObject.tag == "AI"){
				Application.LoadLevel(0);
		}
	}
}
