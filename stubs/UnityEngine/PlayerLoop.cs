// Stand-in for the Unity engine: the frame loop, coroutines and InvokeRepeating, time, input,
// platform, screen, level loading and the console. The host sets input and platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class PlayerLoop {
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// a coroutine (body) or a repeated invoke (method every rate seconds)
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public float resume, rate;
		}

		internal static List<Routine> routines = new List<Routine>();

		// One frame of Unity's player loop.
		public static void Frame () {
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken) {
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled) {
					b.started = true;
					Call(b, "Start");
				}
			Send("FixedUpdate");
			Send("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r) || Time.time < r.resume)
					continue;
				if (!r.owner)
					routines.Remove(r);
				else if (r.body != null)
					Step(r);
				else {
					r.resume += r.rate;
					Call(r.owner, r.method);
				}
			}
			Send("LateUpdate");
			Send("OnGUI");
			Input.EndFrame();
			Time.frameCount++;
		}

		// Unloads the scene: every object, coroutine and invoke, and the input.
		public static void Clear () {
			GameObject.all.Clear();
			routines.Clear();
			Input.keys.Clear();
			Input.buttons.Clear();
			Input.mouseButtons = new bool[3];
			Input.touches = new Touch[0];
			Input.acceleration = Input.mousePosition = new Vector3();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours () {
			return GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send (string methodName) {
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && b.started)
					Call(b, methodName);
		}

		static void Call (MonoBehaviour b, string methodName) {
			MethodInfo m = b.GetType().GetMethod(methodName, Flags, null, Type.EmptyTypes, null);
			if (m != null)
				Invoke(b, m, null);
		}

		// As in Unity, an exception is logged and the loop goes on; an IEnumerator runs as a coroutine.
		internal static void Invoke (Component target, MethodInfo m, object[] args) {
			try {
				IEnumerator routine = m.Invoke(target, args) as IEnumerator;
				if (routine != null)
					((MonoBehaviour)target).StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Step (Routine r) {
			routines.Remove(r);
			try {
				if (!r.body.MoveNext())
					return;
			} catch (Exception e) {
				Debug.Log(e.GetType().Name + ": " + e.Message);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resume = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static int frameCount;
		public static float time { get { return frameCount * deltaTime; } }
	}

	public enum KeyCode { Space, X, UpArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the state held in a frame; "...Down" and "...Up" compare it with the last frame.
	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static bool[] mouseButtons = new bool[3];
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static HashSet<string> lastButtons = new HashSet<string>();
		static bool[] lastMouseButtons = new bool[3];
		static Vector3 lastMousePosition;

		public static bool GetKey (KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains(key) && !lastKeys.Contains(key);
		}

		public static bool GetMouseButton (int button) {
			return mouseButtons[button];
		}

		public static bool GetMouseButtonDown (int button) {
			return mouseButtons[button] && !lastMouseButtons[button];
		}

		public static bool GetButtonUp (string buttonName) {
			return lastButtons.Contains(buttonName) && !buttons.Contains(buttonName);
		}

		// "Mouse X" and "Mouse Y": the pointer's move since the last frame
		public static float GetAxis (string axisName) {
			Vector3 move = mousePosition - lastMousePosition;
			return axisName == "Mouse X" ? move.x : axisName == "Mouse Y" ? move.y : 0;
		}

		internal static void EndFrame () {
			lastKeys = new HashSet<KeyCode>(keys);
			lastButtons = new HashSet<string>(buttons);
			lastMouseButtons = (bool[])mouseButtons.Clone();
			lastMousePosition = mousePosition;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		// Records the level asked for; the host builds it.
		public static void LoadLevel (string levelName) {
			loadedLevelName = levelName;
			Debug.Log("LoadLevel " + levelName);
		}

		public static void LoadLevel (int index) {
			LoadLevel(index.ToString());
		}
	}

	public static class Screen {
		public static int width = 480, height = 320;
	}

	public static class Debug {
		public static void Log (object message, Object context = null) {
			Console.WriteLine(message);
		}
	}
}
