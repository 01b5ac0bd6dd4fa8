/*
 * Creates a level's objects at fixed positions. Level 0 gets menu panels and buttons plus
 * MainMenuScript on Menu. Any other level gets a camera, pedals, a gear lever, a truck whose
 * CarController is wired to wheels, tyres, disks and lights, a pedestrian and a walker, and level
 * 1 adds four pins and LevelPins. Make names, places and fills each object, which registers itself
 * with the engine when constructed.
 */
using System;
using UnityEngine;

// Builds each level's objects in code, as its scene would hold them (scenes are not written).
public static class Levels {

	public static void Build (int level) {
		if (level == 0) {
			foreach (var n in new[] { "HelpScreen", "ExitDialog", "RateUs", "RestoreBtn", "NewUpdate" })
				Make (n, 0, 0, 0);
			Make ("ModeSelect", -8, 0, 0);
			Make ("Transparent", -10, 0, 0);
			Make ("Title", -1.95f, 6, 0);
			Make ("Play", -8, 0, 0);
			Make ("RemoveAds", -8, -0.8f, 0);
			Make ("Help", -8, -1.6f, 0);
			// Made last, so every menu object already exists when its Awake and OnEnable run
			// inside AddComponent.
			Make ("Menu", 0, 0, 0, typeof (MainMenuScript));
			return;
		}
		// The camera sits at z -10 and its ray maps one pixel to one world unit straight ahead, so
		// a press at (600, 100) crosses Gas's unit box: screen points equal these x, y.
		Make ("hcamera", 0, 0, -10, typeof (Camera));
		Make ("Gas", 600, 100, 0, typeof (Collider));
		Make ("Break", 500, 100, 0, typeof (Collider));
		Make ("Gearlevel", 100, 100, 0, typeof (Collider), typeof (Animation));
		Make ("Gear_Base", 100, 90, 0);
		Make ("BodyTruck", -100, 0, 0, typeof (Collider)).transform.localScale = new Vector3 (3, 3, 8);
		var lights = Make ("Lights", -100, 0, -4);
		lights.SetActive (false);
		var wheels = new Transform[4];
		var tyres = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Even indices take x -101.5 and odd ones -98.5; 0 and 1 sit at z 2.5 beside the
			// disks, and 2 and 3 sit at -2.5.
			float x = i % 2 == 0 ? -101.5f : -98.5f, z = i < 2 ? 2.5f : -2.5f;
			wheels [i] = Make ("Wheel" + i, x, -1, z, typeof (WheelCollider)).transform;
			tyres [i] = Make ("Tyre" + i, x, -1, z).transform;
		}
		var truck = Make ("Truck", -100, 0, 0, typeof (Rigidbody));
		truck.rigidbody.mass = 1000;
		// Awake runs here, before the fields below are set; Start, on the first frame, sees them.
		var car = truck.AddComponent<CarController> ();
		car.wheels = wheels;
		car.tyre = tyres;
		car.frdisks = new[] { Make ("Disk0", -101.5f, -1, 2.5f).transform, Make ("Disk1", -98.5f, -1, 2.5f).transform };
		car.lights = lights;
		car.Center_of_Mass = new Vector3 (0, -1, 0);
		car.Center_of_Mass_Break = new Vector3 (0, -1, 1);
		Make ("Man", -100, 0, 20, typeof (CapsuleCollider), typeof (CharacterController), typeof (Animation), typeof (AudioSource),
			typeof (WayPoint), typeof (AnimationOnTrigger), typeof (ManCollider));
		var walker = Make ("Walker", -200, 0, 0).AddComponent<MovePopulation> ();
		walker.destPoint = Make ("WalkerDest", -200, 0, 10);
		walker.time = 5;
		if (level == 1) {
			Make ("BankPin", -300, 0, 0);
			Make ("MallPin", -300, 0, 50);
			Make ("ParkPin", -350, 0, 0);
			Make ("PoliceStationPin", -350, 0, 50);
			Make ("Pins", 0, 0, 0, typeof (LevelPins));
		}
	}

	static GameObject Make (string name, float x, float y, float z, params Type[] components) {
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		foreach (var t in components)
			o.AddComponent (t);
		return o;
	}
}
