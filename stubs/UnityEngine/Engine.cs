// Stand-in for the Unity engine: GUI, textures, materials, sound, gizmos and the physics that
// the game reads. Nothing is drawn or heard; there are no vehicle dynamics. The ground is flat at y = 0.

namespace UnityEngine {

	public static class GUI {
		public static Matrix4x4 matrix;
		public static Color color = Color.white;

		// True in the frame where the left button goes down inside the rect (GUI y runs from the top).
		public static bool Button (Rect position, string text) {
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void DrawTexture (Rect position, Texture image) { }
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) { }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawCube (Vector3 center, Vector3 size) { }
		public static void DrawLine (Vector3 from, Vector3 to) { }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class GUITexture : Behaviour {
		public Color color = Color.white;
		public Rect pixelInset;
		public Texture texture;

		// pixelInset moved by the position, a fraction of the screen
		public bool HitTest (Vector3 screenPosition) {
			Vector3 p = transform.position;
			return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class MeshRenderer : Component {
		public Material sharedMaterial;
		bool instanced;

		// The first read makes this renderer's own copy.
		public Material material {
			get {
				if (!instanced) {
					sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)", color = sharedMaterial.color };
					instanced = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Debug.Log("PlayClipAtPoint " + clip.name);
		}
	}

	public class Collider : Component { }

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct WheelHit {
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider {
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public Vector3 center;
		public float steerAngle, motorTorque, brakeTorque;
		// set by the host, as the engine's wheel physics would
		public float rpm, sidewaysSlip;

		public bool GetGroundHit (out WheelHit hit) {
			RaycastHit ground;
			bool grounded = Physics.Raycast(transform.TransformPoint(center), -transform.up, out ground, suspensionDistance + radius);
			hit = new WheelHit { point = ground.point, sidewaysSlip = grounded ? sidewaysSlip : 0 };
			return grounded;
		}
	}

	public static class Physics {
		// Hits the ground, the plane y = 0, within maxDistance.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d.y >= 0 || origin.y < 0 || -origin.y / d.y > maxDistance)
				return false;
			hitInfo.point = origin + d * (-origin.y / d.y);
			return true;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1;

		// The force over one fixed step.
		public void AddForceAtPosition (Vector3 force, Vector3 position) {
			velocity = velocity + force * (Time.deltaTime / mass);
			angularVelocity = angularVelocity + Vector3.Cross(position - transform.position, force) * (Time.deltaTime / mass);
		}
	}

	public enum ConfigurableJointMotion { Locked, Limited, Free }

	public class ConfigurableJoint : Component {
		public ConfigurableJointMotion zMotion;
	}
}
