/*
 * Tests the driving game end to end by building its scenes through Program and advancing them with
 * text commands. Engine values such as the platform, screen size, touches and held buttons are set
 * directly before a step, and results are read back by finding objects by name. Program.Step takes
 * one line per frame: key names, "click x y", "mouse x y", "wait seconds", "enter A B" and "exit A
 * B", and several can share a line. Capture collects console output, and Frames runs the player
 * loop for a length of time instead of a count of steps.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Through the scenes that example/ builds; the engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one: desktop platform,
	/// no loaded level and a 480x320 screen, then a fresh level. Tests that expect loadedLevelName
	/// to be null depend on this reset.
	/// </summary>
	public GameTests () {
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.loadedLevelName = null;
		Screen.width = 480;
		Screen.height = 320;
		Program.Level ();
	}

	/// <summary>
	/// Looks the object up again on every call, so it sees whatever the latest Program.Level or
	/// Splash built.
	/// </summary>
	static T Get<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	static CarControl Car { get { return Get<CarControl> ("Car"); } }

	/// <summary>
	/// Turns local +Z by the rotation to give the facing direction in world space, which tests
	/// compare with Vector3.Angle.
	/// </summary>
	static Vector3 Forward (Transform t) {
		return t.rotation * new Vector3 (0, 0, 1);
	}

	/// <summary>
	/// Restores the previous writer in finally even if run throws, so a failing test cannot leave
	/// later output redirected; only text written during run is returned.
	/// </summary>
	static string Capture (Action run) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			run ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// The frame count is seconds / deltaTime rounded, recomputed on each pass; with a deltaTime of
	/// 0.02, Frames(2.9f) runs 145 frames.
	/// </summary>
	static void Frames (float seconds) {
		for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++)
			PlayerLoop.Frame ();
	}

	[Fact]
	public void StartShowsTheSplashThenRunsAFrameForEachLine () {
		// Main reads its commands from standard input, here a single UpArrow line, and prints one
		// state line per step after loading Home.
		Console.SetIn (new StringReader ("UpArrow\n"));
		string output = Capture (Program.Main);
		Assert.Contains ("LoadLevel Home\nvehicle=Car gear=1 wheel=0.0 steer=0.0 motor=150 brake=0 camera=Car distance=7 ended=False level=Home\n", output);
	}

	[Fact]
	public void SplashFadesTheLogoInPlaysTheJingleThenLoadsHome () {
		Program.Splash ();
		// The jingle must not play in the first 2.9 seconds while the logo stays fully
		// transparent, and must play within the next 0.2.
		Assert.DoesNotContain ("Jingle", Capture (() => Frames (2.9f)));
		Material logo = Get<MeshRenderer> ("Logo").material;
		Assert.Equal (0, logo.color.a);
		Assert.Contains ("PlayClipAtPoint Jingle", Capture (() => Frames (0.2f)));
		Frames (1);
		Assert.InRange (logo.color.a, 0.3f, 0.8f);
		// The logo is near opaque by about 7.6 seconds, but Home loads only in the 0.6 seconds
		// after that.
		Frames (3.5f);
		Assert.InRange (logo.color.a, 0.99f, 1.01f);
		Assert.Null (Application.loadedLevelName);
		Frames (0.6f);
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void PedalsDriveTheRearWheelsForwardAndBackward () {
		Program.Step ("UpArrow");
		Assert.Equal (150, Car.RearLeftWheel.motorTorque);
		Assert.Equal (150, Car.RearRightWheel.motorTorque);
		Assert.Equal (1, Get<GUITexture> ("Accelerateur").color.a);
		// This click lands on the reverse pedal: torque goes to -150 and the accelerator dims to
		// 0.15 alpha; an empty step lets both pedals go.
		Program.Step ("click 360 50");
		Assert.Equal (-150, Car.RearLeftWheel.motorTorque);
		Assert.Equal (0.15f, Get<GUITexture> ("Accelerateur").color.a);
		Program.Step ("");
		Assert.Equal (0, Car.RearLeftWheel.motorTorque);
	}

	[Fact]
	public void BrakeHoldsEveryWheelWhileClickedOrWhileSpaceIsHeld () {
		// All four wheels get 1000 brake torque, whether from the click on the pedal or from
		// holding Space.
		WheelCollider[] wheels = { Car.FrontLeftWheel, Car.FrontRightWheel, Car.RearLeftWheel, Car.RearRightWheel };
		Program.Step ("click 280 30");
		Assert.All (wheels, w => Assert.Equal (1000, w.brakeTorque));
		Program.Step ("");
		Assert.All (wheels, w => Assert.Equal (0, w.brakeTorque));
		Program.Step ("Space");
		Assert.All (wheels, w => Assert.Equal (1000, w.brakeTorque));
	}

	[Fact]
	public void SteeringWheelTurnsByMouseKeysAndTiltAndSteersTheFrontWheels () {
		SteeringWheel wheel = Get<SteeringWheel> ("Volant");
		// The click turns the drawn wheel to 90 degrees and the front wheels to 15, so the wheel
		// angle is six times the steer angle.
		Program.Step ("click 128 64");
		Assert.Equal (90, wheel.angle, 3);
		Assert.Equal (15, Car.FrontLeftWheel.steerAngle, 3);
		Assert.Equal (15, Car.FrontRightWheel.steerAngle, 3);
		Program.Step ("");
		// With no input the wheel keeps 0.92 of its angle per step, and after the wait one
		// LeftArrow step leaves it between -3 and -2.
		Assert.Equal (90 * 0.92f, wheel.angle, 3);
		Program.Step ("wait 2");
		Program.Step ("LeftArrow");
		Assert.InRange (wheel.angle, -3, -2);
		wheel.setMode ("gyro");
		// In gyro mode a sideways tilt of -0.5 reads as -90 degrees and steers -15, the same six
		// to one ratio.
		Input.acceleration = new Vector3 (-0.5f, 0, 0);
		Program.Step ("");
		Assert.Equal (-90, wheel.angle, 3);
		Assert.Equal (-15, Car.FrontLeftWheel.steerAngle, 3);
	}

	[Fact]
	public void DrawnWheelFlagsAWrapAndTheWheelRestartsOnThatSide () {
		Program.Step ("click 60 1");
		Assert.True (string.IsNullOrEmpty (Get<RotableGui> ("Volant").trabado));
		// Moving the drag from x 60 to 68 across the top flags trabado as "derecha", and the next
		// step eases the angle from -180 toward 0 with Lerp at 4 × deltaTime.
		Program.Step ("click 68 1");
		Assert.Equal ("derecha", Get<RotableGui> ("Volant").trabado);
		Program.Step ("");
		Assert.Equal (Mathf.Lerp (-180, 0, 4 * Time.deltaTime), Get<SteeringWheel> ("Volant").angle, 3);
		RotableGui drawn = Get<RotableGui> ("Volant");
		drawn.ScreenpointToAlign = AlignmentScreenpoint.CenterMiddle;
		drawn.UpdateSettings ();
		// The drawn rect is private, so reflection reads it to check that CenterMiddle puts its
		// centre at the screen centre (240, 160) plus relativePosition.
		Rect rect = (Rect) typeof (RotableGui).GetField ("rect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (drawn);
		Assert.Equal (240 + drawn.relativePosition.x, rect.xMin + rect.width / 2, 3);
		Assert.Equal (160 + drawn.relativePosition.y, rect.yMin + rect.height / 2, 3);
	}

	[Fact]
	public void ArrowButtonsSteerAtFullLock () {
		// The right arrow button steers both front wheels to the full 30 degrees; LeftArrow gives
		// -30 and dims that button.
		Program.Step ("click 380 270");
		Assert.Equal (30, Car.FrontLeftWheel.steerAngle);
		Assert.Equal (1, Get<GUITexture> ("Droite").color.a);
		Program.Step ("LeftArrow");
		Assert.Equal (-30, Car.FrontRightWheel.steerAngle);
		Assert.Equal (0.15f, Get<GUITexture> ("Droite").color.a);
	}

	[Fact]
	public void GearLeverReversesHoldsTheBrakeASecondAndTurnsTheView () {
		Transform view = GameObject.Find ("CameraTarget").transform;
		// X puts the gearbox in reverse, shows the Reverse texture, turns the camera target round
		// and holds the rear brakes for between 0.9 and 1.1 seconds.
		Program.Step ("X");
		Assert.Equal (-1, Car.boite.gear);
		Assert.Equal ("Reverse", Get<GUITexture> ("Vitesse").texture.name);
		Assert.Equal (180, Vector3.Angle (Forward (view), new Vector3 (0, 0, 1)), 1);
		Assert.Equal (1000, Car.RearLeftWheel.brakeTorque);
		Program.Step ("wait 0.9");
		Assert.Equal (1000, Car.RearLeftWheel.brakeTorque);
		Program.Step ("wait 0.2");
		Assert.Equal (0, Car.RearLeftWheel.brakeTorque);
		Program.Step ("UpArrow");
		Assert.Equal (-150, Car.RearLeftWheel.motorTorque);
		Program.Step ("click 440 180");
		Assert.Equal (1, Car.boite.gear);
		Assert.Equal (0, Vector3.Angle (Forward (view), new Vector3 (0, 0, 1)), 1);
		// The gear changes once per press: a click held over two steps does not switch back, and
		// the Boite button switches it only on the step after it is let go.
		Program.Step ("click 440 180");
		Assert.Equal (1, Car.boite.gear);
		Input.buttons.Add ("Boite");
		Program.Step ("");
		Assert.Equal (1, Car.boite.gear);
		Input.buttons.Clear ();
		Program.Step ("");
		Assert.Equal (-1, Car.boite.gear);
	}

	[Fact]
	public void VehicleButtonsEnableOneVehicleAndRetargetTheCamera () {
		CarControl bus = Get<CarControl> ("Bus");
		MouseOrbit orbit = Get<MouseOrbit> ("Main Camera");
		// At first only Car is enabled; each vehicle button enables its vehicle, disables the
		// others and sets the orbit distance, 12 for Bus and 7 for Police Car.
		Program.Step ("");
		Assert.False (bus.enabled || Get<CarControl> ("Police Car").enabled);
		Program.Step ("click 200 225");
		Assert.Equal ("Bus", orbit.target.name);
		Assert.Equal (12, orbit.distance);
		Program.Step ("UpArrow");
		Assert.Equal (150, bus.RearLeftWheel.motorTorque);
		Assert.Equal (0, Car.RearLeftWheel.motorTorque);
		Program.Step ("click 200 195");
		Assert.Equal ("Police Car", orbit.target.name);
		Assert.Equal (7, orbit.distance);
		Assert.True (Get<CarControl> ("Police Car").enabled);
		Assert.False (bus.enabled || Car.enabled);
	}

	[Fact]
	public void CameraOrbitsItsTargetWithTheMouseAtItsDistance () {
		Transform camera = GameObject.Find ("Main Camera").transform;
		// The camera orbits the origin at distance 7: yaw 90 puts it at x -7, and pitch -30 raises
		// it while it keeps facing the origin.
		Program.Step ("mouse 90 0");
		Assert.Equal (-7, camera.position.x, 3);
		Assert.Equal (0, camera.position.z, 3);
		Program.Step ("mouse 90 -30");
		Assert.Equal (7, Vector3.Distance (camera.position, new Vector3 ()), 3);
		Assert.Equal (0, Vector3.Angle (Forward (camera), -camera.position), 1);
		Assert.True (camera.position.y > 0);
	}

	[Fact]
	public void ParkingIsWonWithFourMarkersInAfterTheSpotOnceTheCarStops () {
		LevelManager manager = Get<LevelManager> ("LevelManager");
		// Four markers inside lift Spot4 to scale 15 but do not end the game; reaching
		// SpotterTrigger removes the spotter and its trigger, and the win comes only on a step
		// with the car stopped.
		for (int i = 1; i <= 4; i++)
			Program.Step ("enter Spot" + i + " Parking");
		Assert.Equal (15, GameObject.Find ("Spot4").transform.localScale.y);
		Assert.False (manager.gameEnded);
		Rigidbody body = Get<Rigidbody> ("Car");
		body.velocity = new Vector3 (0, 0, 1);
		Program.Step ("enter Car SpotterTrigger");
		Assert.Null (GameObject.Find ("Spotter"));
		Assert.Null (GameObject.Find ("SpotterTrigger"));
		Assert.False (manager.gameEnded);
		body.velocity = new Vector3 ();
		Program.Step ("");
		Assert.True (manager.gameEnded);
		// Home loads about three seconds after the win, and a marker leaving drops the count to 3
		// and shrinks its spot back.
		Program.Step ("wait 2.9");
		Assert.Null (Application.loadedLevelName);
		Program.Step ("wait 0.2");
		Assert.Equal ("Home", Application.loadedLevelName);
		Program.Step ("exit Spot1 Parking");
		Assert.Equal (3, Get<Parking> ("Parking").spotplacer);
		Assert.Equal (1, GameObject.Find ("Spot1").transform.localScale.y);
	}

	[Fact]
	public void ArrowLooksAtTheParking () {
		Program.Step ("");
		Transform arrow = GameObject.Find ("Fleche").transform;
		// After one step the arrow faces the Parking object to within a degree.
		Assert.Equal (0, Vector3.Angle (Forward (arrow), GameObject.Find ("Parking").transform.position - arrow.position), 1);
	}

	[Fact]
	public void ContactWithAnAIReloadsTheFirstLevel () {
		// Entering Parking loads nothing, while contact between AI and Car loads level "0".
		Program.Step ("enter Car Parking");
		Assert.Null (Application.loadedLevelName);
		Program.Step ("enter AI Car");
		Assert.Equal ("0", Application.loadedLevelName);
	}

	[Fact]
	public void WheelsSitOnTheGroundOrHangTurnWithRpmAndLeaveSkidMarks () {
		WheelCollider collider = Car.FrontLeftWheel;
		WheelAlignment wheel = Get<WheelAlignment> ("Car FL Visual");
		// At rpm 100 the visual wheel turns 12 per step, and sideways slip 2 spawns a skid mark;
		// it sits at 0.5 on the ground and 0.3 below the collider when lifted to 5.
		collider.rpm = 100;
		collider.sidewaysSlip = 2;
		Program.Step ("");
		Assert.Equal (0.5f, wheel.transform.position.y, 3);
		Assert.Equal (12, wheel.RotationValue, 3);
		Assert.NotNull (GameObject.Find ("Skid(Clone)"));
		collider.transform.position = new Vector3 (-1, 5, 1.5f);
		Program.Step ("");
		Assert.Equal (4.7f, wheel.transform.position.y, 3);
	}

	[Fact]
	public void TrailerWheelsTurnWithTheCarOnlyOnceHitched () {
		WheelAlignment wheel = Get<WheelAlignment> ("Remorque L Visual");
		ConfigurableJoint joint = Get<ConfigurableJoint> ("Remorque");
		// Unhitched, the trailer joint is free, its wheels are braked at 1000 and do not turn;
		// entering Enganche locks the joint and the wheels follow the car.
		Car.RearLeftWheel.rpm = 100;
		Program.Step ("");
		Assert.Equal (ConfigurableJointMotion.Free, joint.zMotion);
		Assert.Equal (1000, wheel.CorrespondingCollider.brakeTorque);
		Assert.Equal (0, wheel.RotationValue);
		Program.Step ("enter Car Enganche");
		Assert.Equal (ConfigurableJointMotion.Locked, joint.zMotion);
		Assert.Equal (12, wheel.RotationValue, 3);
	}

	[Fact]
	public void AntiRollBarPushesTheMoreCompressedSideUp () {
		Rigidbody body = Get<Rigidbody> ("Car");
		Program.Step ("");
		Assert.Equal (new Vector3 (), body.angularVelocity);
		// With the front left wheel raised, the car rolls with positive z spin but gets no lift.
		Car.FrontLeftWheel.transform.position = new Vector3 (-1, 0.7f, 1.5f);
		Program.Step ("");
		Assert.Equal (0, body.velocity.y, 5);
		Assert.True (body.angularVelocity.z > 0);
		Car.FrontLeftWheel.transform.position = new Vector3 (-1, 5, 1.5f);
		Program.Step ("");
		// Once that wheel is off the ground, the expected vertical speed is 5000 × (1 − 1/3) ×
		// deltaTime / 1000, that is 3333.3 × deltaTime / 1000.
		Assert.Equal (5000 * (1 - 1 / 3f) * Time.deltaTime / 1000, body.velocity.y, 4);
	}

	[Fact]
	public void GuiIsResizedFromTheLayoutFor480x320 () {
		// At 960x640 the layout doubles: the accelerator inset becomes 800, 20, 128, 192 and the
		// background covers the whole screen around its centre, so a click at 850, 100 hits the
		// accelerator.
		Screen.width = 960;
		Screen.height = 640;
		Program.Level ();
		Program.Step ("click 850 100");
		Assert.Equal (new Rect (800, 20, 128, 192), Get<GUITexture> ("Accelerateur").pixelInset);
		Assert.Equal (new Rect (-480, -320, 960, 640), Get<GUITexture> ("Background").pixelInset);
		Program.Step ("click 850 100");
		Assert.Equal (150, Car.RearLeftWheel.motorTorque);
	}

	[Fact]
	public void PlayThisSoundPlaysItsSource () {
		GameObject speaker = new GameObject ("Speaker");
		AudioSource source = speaker.AddComponent<AudioSource> ();
		speaker.AddComponent<PlayThisSound> ();
		Program.Step ("");
		// The message is sent after one step has run, and the component starts its AudioSource.
		speaker.SendMessage ("playThisSound");
		Assert.True (source.isPlaying);
	}

	[Fact]
	public void WayPointTargetMovesToTheNextPointWithin8Units () {
		WayPoint first = new GameObject ("First").AddComponent<WayPoint> ();
		WayPoint second = new GameObject ("Second").AddComponent<WayPoint> ();
		second.transform.position = new Vector3 (0, 0, 20);
		first.next = second;
		first.isStart = true;
		// A step with these two points prints a "not connected" message and sets the static start
		// to the point marked isStart.
		Assert.Contains ("not connected", Capture (() => Program.Step ("")));
		Assert.Same (first, WayPoint.start);
		// Within 8 units of the first point the target moves on to the next point; at 9 it stays
		// on the first.
		Assert.Equal (second.transform.position, first.CalculateTargetPosition (new Vector3 (0, 0, 7)));
		Assert.Equal (first.transform.position, first.CalculateTargetPosition (new Vector3 (0, 0, 9)));
	}

	/// <summary>
	/// Phase defaults to Stationary, which counts as held for the controls.
	/// </summary>
	static Touch At (float x, float y, TouchPhase phase = TouchPhase.Stationary) {
		return new Touch { position = new Vector2 (x, y), phase = phase };
	}

	[Fact]
	public void OnPhonesTouchesDriveTheControlsButNotTheMouseOrDesktopKeys () {
		Application.platform = RuntimePlatform.Android;
		SteeringWheel wheel = Get<SteeringWheel> ("Volant");
		// On Android four held touches press accelerator, brake, right arrow and wheel in one
		// step.
		Input.touches = new[] { At (430, 50), At (280, 30), At (380, 270), At (128, 64) };
		Program.Step ("");
		Assert.Equal (150, Car.RearLeftWheel.motorTorque);
		Assert.Equal (1000, Car.RearLeftWheel.brakeTorque);
		Assert.Equal (90, wheel.angle, 3);
		Assert.Equal (30, Car.FrontLeftWheel.steerAngle);
		Input.touches = new Touch[0];
		// With no touches, the Space and LeftArrow keys and the mouse click are ignored: no brake,
		// and the wheel only decays to 0.92 of its angle.
		Program.Step ("click 430 50 Space LeftArrow");
		Assert.Equal (-150, Car.RearLeftWheel.motorTorque);
		Assert.Equal (0, Car.RearLeftWheel.brakeTorque);
		Assert.Equal (90 * 0.92f, wheel.angle, 3);
		Input.touches = new[] { At (440, 180, TouchPhase.Began) };
		// Neither X nor a touch that has just Began changes gear; the gear switches to reverse
		// when the touch Ends.
		Program.Step ("X");
		Assert.Equal (1, Car.boite.gear);
		Input.touches = new[] { At (440, 180, TouchPhase.Ended) };
		Program.Step ("");
		Assert.Equal (-1, Car.boite.gear);
	}
}
