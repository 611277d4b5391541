// The host's part, as Unity would do it: builds a scene in code, places the traffic as the game's
// spawner would, and runs five seconds of frames, moving the rider's bike and each awake vehicle.
using System;
using System.Collections.Generic;
using UnityEngine;

// Transform.position is a plain world position that does not follow its parent, so the wheels and
// colliders placed here stay where they were put when the loop later moves their vehicle.
GameObject Child(GameObject parent, string name, Vector3 position) {
	GameObject child = new GameObject(name);
	child.transform.parent = parent.transform;
	child.transform.position = position;
	return child;
}

GameObject track = new GameObject(GameControl.ActiveTrack);
// The road box spans x -7.5 to 7.5, y -1.5 to -0.5 and z 0 to 1000, so it lies just below the
// vehicles at y 0.
GameObject road = Child(Child(track, "Colliders", new Vector3(0, 0, 0)), "RoadCollider", new Vector3(0, -1, 500));
road.AddComponent<BoxCollider>().size = new Vector3(15, 1, 1000); // three lanes of 5, centred on x = 0

GameObject bike = new GameObject(GameControl.PlayerBike);
Child(bike, "BodyCollider", new Vector3(0, 0, 0)).AddComponent<Collider>();

List<GameObject> vehicles = new List<GameObject>();
// Builds a vehicle whose name and tag are both the given tag, moving 10 along z, with front wheels
// 1 to each side and 1.5 ahead handed back through the out parameters, and adds it to the list the
// frame loop moves.
GameObject Vehicle(string tag, float x, float z, out WheelCollider left, out WheelCollider right) {
	GameObject vehicle = new GameObject(tag) { tag = tag };
	vehicle.transform.position = new Vector3(x, 0, z);
	vehicle.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
	left = Child(vehicle, "FrontLeftWheel", new Vector3(x - 1, 0, z + 1.5f)).AddComponent<WheelCollider>();
	right = Child(vehicle, "FrontRightWheel", new Vector3(x + 1, 0, z + 1.5f)).AddComponent<WheelCollider>();
	vehicle.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
	vehicle.AddComponent<AI_Enhanced>();
	vehicles.Add(vehicle);
	return vehicle;
}
// AddComponent calls OnEnable at once on this active object, so it runs before the wheels and
// setPosition are set below; Start waits for the first Engine.Step.
Car1AI_Script car1 = Vehicle("car1", 5, 40, out var l1, out var r1).AddComponent<Car1AI_Script>();
car1.FrontLeftWheel = l1; car1.FrontRightWheel = r1;
car1.setPosition(CarPosition.Right);
Car2AI_Script car2 = Vehicle("car2", -5, 110, out var l2, out var r2).AddComponent<Car2AI_Script>();
car2.FrontLeftWheel = l2; car2.FrontRightWheel = r2;
car2.setPosition(CarPosition.Left);
BusAI_Script bus = Vehicle("bus", 0, 180, out var l3, out var r3).AddComponent<BusAI_Script>();
bus.FrontLeftWheel = l3; bus.FrontRightWheel = r3;
bus.setPosition(CarPosition.CenterLeft);

for (int i = 1; i <= 4; i++) {
	GameObject coin = new GameObject("Coin" + i);
	// Coins sit 20 apart on the bike's line x = 0, so at 0.5 per frame the bike reaches one every
	// 40 frames.
	coin.transform.position = new Vector3(0, 1, 20 * i);
	coin.AddComponent<AudioSource>();
	coin.AddComponent<CoinCollisionDetection>();
}

GameObject camera = new GameObject("Main Camera");
camera.transform.position = new Vector3(0, 0, -10);
camera.AddComponent<CameraSmoothFollow>().target = bike.transform;

GameObject waypoints = new GameObject("Waypoints");
waypoints.AddComponent<DrawWaypointGizmos_Script>();
for (int i = 1; i <= 3; i++)
	Child(waypoints, "Waypoint" + i, new Vector3(0, 0, 50 * i));

Engine.DrawGizmos();
const float dt = 1f / 60;
for (int frame = 1; frame <= 300; frame++) {
	Engine.Step(dt);
	// The bike moves after Step, so the scripts in a frame see it where the previous frame left
	// it; at 0.5 per frame it goes from z 0 to z 150 in 300 frames.
	bike.transform.position += new Vector3(0, 0, 30 * dt); // the rider's part
	// A body counts as asleep only if Sleep was called during this frame's Step; a hidden vehicle
	// is neither moved nor updated, so it keeps its place.
	foreach (GameObject vehicle in vehicles) // the physics' part
		if (vehicle.activeSelf && !vehicle.GetComponent<Rigidbody>().IsSleeping())
			vehicle.transform.position += vehicle.GetComponent<Rigidbody>().velocity * dt;
	// The report comes once a second, at frames 60 to 300, and frame / 60 gives the whole seconds
	// 1 to 5.
	if (frame % 60 != 0)
		continue;
	Console.WriteLine("t = " + frame / 60 + " s, bike at " + bike.transform.position);
	foreach (GameObject vehicle in vehicles) {
		WheelCollider wheel = vehicle.transform.Find("FrontLeftWheel").GetComponent<WheelCollider>();
		Console.WriteLine("  " + vehicle.name + " at " + vehicle.transform.position + " active " + vehicle.activeSelf
			+ " asleep " + vehicle.GetComponent<Rigidbody>().IsSleeping() + " steer " + wheel.steerAngle
			+ " torque " + wheel.motorTorque + " brake " + wheel.brakeTorque);
	}
	Console.WriteLine("  coins " + GameControl.GetInstance().coins + ", score " + GameControl.GetInstance().score
		+ ", camera at " + camera.transform.position);
}
Console.WriteLine("after 5 s: " + GameControl.GetInstance().coins + " coins, score " + GameControl.GetInstance().score
	+ ", " + vehicles.FindAll(v => !v.activeSelf).Count + " of " + vehicles.Count + " vehicles hidden behind the rider");
