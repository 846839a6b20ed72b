using UnityEngine;


[System.Serializable]

public class WayPoint : MonoBehaviour {

	
	
		[System.NonSerialized]
		public static WayPoint start;	//a static reference to the waypoint from wich every race starts
		public WayPoint next ;			//a reference to the next waypoint in the chain
		public bool isStart; //refiere a si es el primer punto de la ruta
	 	

	     public virtual Vector3 CalculateTargetPosition ( Vector3 position ){
	        // Within 8 units of this point the target jumps to the next waypoint, so waypoint
	        // spacing should exceed 8.
	        if(Vector3.Distance(transform.position , position) < 8){
	        	return next.transform.position ;
	        }
	        else{
	        	return transform.position;
	        }
	        
	    }

	    /// <summary>
	    /// Only the last waypoint with isStart set during Awake ends up in the static start.
	    /// </summary>
	    public virtual void Awake (){//warning if no next
	    	if(!next){
	    		Debug.Log("This waypoint is not connected,you need to set the next waypoint!" , this);
	    	}
	    	if(isStart)
	    		start=this;
	    }
	

	   /// <summary>
	   /// Cyan cube marks the point, and a green line shows the link to next.
	   /// </summary>
	   public virtual void OnDrawGizmos (){        //visualises the waypoints in the editor
	     Gizmos.color = new Color(0.0f, 1.0f, 1.0f, 0.3f);
	     Gizmos.DrawCube(transform.position, new Vector3(5.0f, 5.0f, 5.0f));                
	     if(next){
			Gizmos.color = Color.green;
	        Gizmos.DrawLine(transform.position, next.transform.position);
		} 
	}
}
