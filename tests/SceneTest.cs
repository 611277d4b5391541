using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test, built as the example builds it: the track with its road collider
/// centred on x = 0, and the rider's bike at the origin. The game's statics are reset.
/// </summary>
public abstract class SceneTest {
	protected readonly GameObject bike;
	protected readonly Collider bodyCollider;

	protected SceneTest() {
		Engine.Clear();
		AI_Enhanced.stopAICar1 = AI_Enhanced.stopAICar2 = AI_Enhanced.stopAIBus = false;
		GameGUI.isBreaked = false;
		GameControl.GetInstance().coins = GameControl.GetInstance().score = 0;
		GameObject colliders = Child(new GameObject(GameControl.ActiveTrack), "Colliders", 0, 0);
		Child(colliders, "RoadCollider", 0, 500).AddComponent<BoxCollider>().size = new Vector3(15, 1, 1000);
		bike = new GameObject(GameControl.PlayerBike);
		bodyCollider = Child(bike, "BodyCollider", 0, 0).AddComponent<Collider>();
	}

	protected static GameObject Child(GameObject parent, string name, float x, float z) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = new Vector3(x, 0, z);
		return child;
	}

	protected static void Place(Component component, float x, float z, float heading = 0) {
		component.transform.position = new Vector3(x, 0, z);
		component.transform.rotation = Quaternion.Euler(0, heading, 0);
	}

	/// <summary>A vehicle as the spawner sets one up, placed in its lane with setPosition.</summary>
	protected static MonoBehaviour Vehicle(Type script, string tag, float x, float z, CarPosition position) {
		GameObject vehicle = new GameObject(tag) { tag = tag };
		vehicle.transform.position = new Vector3(x, 0, z);
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		vehicle.AddComponent<AI_Enhanced>();
		dynamic ai = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(vehicle, null);
		ai.FrontLeftWheel = Child(vehicle, "FrontLeftWheel", x - 1, z).AddComponent<WheelCollider>();
		ai.FrontRightWheel = Child(vehicle, "FrontRightWheel", x + 1, z).AddComponent<WheelCollider>();
		ai.setPosition(position);
		return ai;
	}

	/// <summary>The front left wheel's steer angle, motor torque and brake torque, rounded.</summary>
	protected static (float, float, float) Wheels(Component vehicle) {
		WheelCollider wheel = vehicle.transform.Find("FrontLeftWheel").GetComponent<WheelCollider>();
		return (MathF.Round(wheel.steerAngle, 3), MathF.Round(wheel.motorTorque, 3), MathF.Round(wheel.brakeTorque, 3));
	}
}
