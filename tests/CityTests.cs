/*
 * Each test sets up the driving level with its truck and pins on some platform. It drives the
 * level with command lines (presses, touches, tilt, messages, and waits counted in 1/30 s frames).
 * It then checks wheel torques and angles, object states and printed output. Presses use the
 * screen points where Levels placed Gas (600, 100), Break (500, 100) and Gearlevel (100, 100).
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CityTests : Play {
	[Fact]
	public void ControlsShowOnlyWhileGameStarted () {
		City (RuntimePlatform.WindowsEditor, false);
		Assert.True (Get ("Truck").GetComponent<AudioSource> ().isPlaying);
		Assert.True (Get ("Truck").GetComponent<AudioSource> ().loop);
		Do ("down 600 100", "wait 0.1");
		Assert.Equal (0, Wheel (2).motorTorque);
		Do ("send isGameStarted false");
		foreach (var n in new[] { "Gas", "Break", "Gearlevel", "Gear_Base" })
			Assert.False (Get (n).activeSelf, n);
		Do ("send isGameStarted true", "wait 0.1");
		Assert.True (Get ("Gas").activeSelf);
		Assert.Equal (39, Wheel (2).motorTorque);
	}

	[Fact]
	public void MouseDrivesReversesAndBrakes () {
		City ();
		Do ("down 600 100", "wait 0.1");
		Assert.Equal (39, Wheel (2).motorTorque);
		Assert.Equal (39, Wheel (3).motorTorque);
		Assert.Equal (0, Wheel (0).motorTorque);
		Assert.Equal (65, Get ("Gas").transform.eulerAngles.x);
		Do ("up 600 100", "wait 0.1");
		Assert.Equal (0, Wheel (2).motorTorque);
		// Tapping the gear lever at (100, 100) plays its down animation and turns the gas into
		// reverse: -39 on rear wheel 3.
		Do ("down 100 100", "wait 0.1", "up 100 100", "down 600 100", "wait 0.1");
		Assert.Equal ("GearDownAnimation", Get ("Gearlevel").animation.playing);
		Assert.Equal (-39, Wheel (3).motorTorque);
		Do ("up 600 100", "wait 0.1", "down 500 100", "wait 0.1");
		for (int i = 0; i < 4; i++)
			Assert.Equal (90, Wheel (i).brakeTorque);
		Assert.Equal (0, Wheel (2).motorTorque);
		// While braking, the centre of mass is Center_of_Mass_Break, whose z is 1 in Levels.
		Assert.Equal (1, Get ("Truck").rigidbody.centerOfMass.z);
	}

	[Fact]
	public void TouchDrivesAndBrakeLightsShow () {
		City (RuntimePlatform.Android);
		Do ("touch 600 100 Began", "wait 1");
		Assert.Equal (39, Wheel (2).motorTorque);
		Assert.InRange (Get ("Truck").GetComponent<AudioSource> ().pitch, 1.25f, 1.41f);
		Do ("touch 600 100 Ended", "wait 0.1", "touch 500 100 Began", "wait 0.1");
		Assert.True (Get ("Lights").activeSelf);
		Assert.Equal (90, Wheel (3).brakeTorque);
		Do ("touch 500 100 Ended", "wait 0.1", "touch 100 100 Began", "wait 0.1");
		Assert.False (Get ("Lights").activeSelf);
		Assert.Equal ("GearDownAnimation", Get ("Gearlevel").animation.playing);
	}

	[Fact]
	public void SteersByFieldOrByTilt () {
		City ();
		// On WindowsEditor the steer field turns wheels and disks and the 0.5 tilt does nothing;
		// once the steering pref is 1, that tilt gives 10 degrees.
		Get ("Truck").GetComponent<CarController> ().steer = 12;
		Do ("tilt 0.5", "wait 0.1");
		Assert.Equal (12, Wheel (1).steerAngle);
		Assert.Equal (12, Get ("Disk0").transform.eulerAngles.y, 3);
		PlayerPrefs.SetInt ("steering", 1);
		Do ("wait 0.1");
		Assert.Equal (10, Wheel (0).steerAngle);
		Assert.Equal (10, Get ("Disk1").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void FourWheelDriveDrivesFrontWheels () {
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		City ();
		Do ("down 600 100", "wait 0.1");
		Assert.Equal (39, Wheel (0).motorTorque);
		Assert.Equal (39, Wheel (1).motorTorque);
	}

	[Fact]
	public void PauseAndCrashStopInput () {
		City ();
		// Pause puts 900 brake torque on all four wheels and blocks the gas; a crash keeps the gas
		// blocked after unpausing.
		Do ("send Pause true", "down 600 100", "wait 0.1");
		for (int i = 0; i < 4; i++)
			Assert.Equal (900, Wheel (i).brakeTorque);
		Assert.Equal (0, Wheel (2).motorTorque);
		Do ("send Pause false", "send SetGameOverWithCrash true", "wait 0.1");
		Assert.Equal (0, Wheel (2).motorTorque);
		Do ("send stopAllSounds");
		Assert.False (Get ("Truck").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void TyresSpinByRpm () {
		City ();
		// The stub's rpm is the motor torque of an unbraked wheel, so driven Tyre2 turns, while
		// Tyre0, on an undriven front wheel with rpm 0, stays at 0.
		Do ("down 600 100", "wait 1");
		Assert.NotEqual (0, Get ("Tyre2").transform.eulerAngles.x);
		Assert.Equal (0, Get ("Tyre0").transform.eulerAngles.x);
	}

	[Fact]
	public void BankPinZoomsInAndOut () {
		City ();
		Do ("wait 0.5");
		// BankPin's scale swings: x reaches 40 after half a second and is back to 1 at one second.
		Assert.Equal (40, Get ("BankPin").transform.localScale.x, 2);
		Do ("wait 0.5");
		Assert.Equal (1, Get ("BankPin").transform.localScale.z, 2);
	}

	[Fact]
	public void PedestrianDiesOnceWhenHit () {
		City ();
		// At z 17 the 3 by 3 by 8 body spans z 13 to 21 and overlaps the Man's unit box at z 19.5
		// to 20.5; over six frames the hit is logged once and no exception escapes.
		Do ("move BodyTruck -100 0 17", "wait 0.2");
		var man = Get ("Man");
		Assert.Equal ("Death", man.animation.playing);
		Assert.True (man.GetComponent<AudioSource> ().isPlaying);
		Assert.Null (man.GetComponent<WayPoint> ());
		Assert.Null (man.GetComponent<AnimationOnTrigger> ());
		Assert.Null (man.GetComponent<Collider> ());
		var shown = Take ();
		Assert.Single (Regex.Matches (shown, "Man collides with bus"));
		Assert.DoesNotContain ("Exception", shown);
	}

	[Fact]
	public void WalkerGoesThereAndBackForEver () {
		City ();
		// The walker covers 10 units in 5 s: it is at z 5 after 2.5 s, near 9 and turned 180
		// degrees at 5.5 s on the way back, and near 1 facing 0 at 10.5 s.
		Do ("wait 2.5");
		Assert.Equal (5, At ("Walker").z, 0);
		Do ("wait 3");
		Assert.Equal (180, Get ("Walker").transform.eulerAngles.y);
		Assert.InRange (At ("Walker").z, 8.5f, 9.5f);
		Do ("wait 5");
		Assert.Equal (0, Get ("Walker").transform.eulerAngles.y);
		Assert.InRange (At ("Walker").z, 0.5f, 1.5f);
	}
}
