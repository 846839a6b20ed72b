// Stand-in for the Unity engine: objects, components, the object registry and SendMessage.
// Only the members that the game's scripts, example/ and tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool alive { get { return !destroyed; } }

		// false once null or destroyed, as Unity's objects compare
		public static implicit operator bool (Object o) {
			return o != null && o.alive;
		}

		// Destroying an object destroys its children.
		public static void Destroy (Object o) {
			// Destruction takes effect at once here and is seen in the same frame, whereas Unity
			// destroys at the end of the frame.
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (Transform child in g.transform.children.ToArray())
					Destroy(child.gameObject);
				GameObject.all.Remove(g);
			} else
				((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Unlike Unity, only this object's own components are copied, shallowly, and its
			// children are not; Awake waits for the next frame instead of running during
			// Instantiate.
			foreach (Component c in source.components)
				if (!(c is Transform))
					copy.Add((Component)c.MemberwiseClone());
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public static GameObject Find (string name) {
			return all.Find(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return all.Find(g => g.tag == tag);
		}

		public T AddComponent<T> () where T : Component, new() {
			// Awake runs at the next PlayerLoop frame here, whereas Unity calls it during
			// AddComponent.
			return (T)Add(new T());
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
				b.awoken = b.started = false;
			components.Add(c);
			return c;
		}

		public Component GetComponent (Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		// Calls the named method on every behaviour of this object, found by name as Unity does.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, PlayerLoop.Flags);
				if (m == null)
					continue;
				received = true;
				PlayerLoop.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool alive { get { return !destroyed && gameObject.alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			PlayerLoop.Step(new PlayerLoop.Routine { owner = this, body = routine });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			PlayerLoop.routines.Add(new PlayerLoop.Routine { owner = this, method = methodName, resume = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			PlayerLoop.routines.RemoveAll(r => r.owner == this && r.method == methodName);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// This is a world position: setting it does not move the children, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		public Vector3 TransformPoint (Vector3 p) {
			// Only this transform's own rotation and scale apply here; Unity also applies those of
			// every parent.
			return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class ExecuteInEditMode : Attribute { }
}
