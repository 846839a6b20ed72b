/*
 * Each late update turns the camera by the mouse's move since the last frame and places it
 * distance units behind the target along that rotation.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour {

	public Transform target;
	public float distance = 10;
	private float x;	// autour de la cible
	private float y;	// de haut en bas

	public virtual void LateUpdate () {
		if (target) {
			x += Input.GetAxis ("Mouse X");
			y -= Input.GetAxis ("Mouse Y");

			Quaternion rotation = Quaternion.Euler (y, x, 0);
			transform.rotation = rotation;
			transform.position = rotation * new Vector3 (0, 0, -distance) + target.position;
		}
	}
}
