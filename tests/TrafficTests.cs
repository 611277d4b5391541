using System;
using UnityEngine;
using Xunit;

/// <summary>Car1AI_Script, Car2AI_Script and BusAI_Script with AI_Enhanced, as the game joins them.</summary>
public class TrafficTests : SceneTest {
	/// <summary>
	/// Nothing before the distance is covered; then, off its target with its heading off 0, a frame
	/// steers, brakes and cuts torque as that script's band says; at its target it stops steering
	/// and braking, restores full torque, and starts no further lane change. Placed again by
	/// setPosition, at heading 0 as it leaves it, it changes lane once more after the distance
	/// from there, and placed in mid change it drives on straight until then.
	/// </summary>
	[Theory]
	[InlineData(typeof(Car1AI_Script), CarPosition.Right, 5f, 350f, 16f, 20f, 30f, 0.1f, 50f, 16f)]
	[InlineData(typeof(Car1AI_Script), CarPosition.Left, -5f, 10f, 4f, 20f, 30f, -0.3f, 50f, 10f)]
	[InlineData(typeof(Car1AI_Script), CarPosition.CenterLeft, -1f, 358f, -10f, 20f, 30f, -8f, 50f, -10f)]
	[InlineData(typeof(Car1AI_Script), CarPosition.CenterRight, 1f, 10f, 10f, 20f, 30f, 9f, 50f, 10f)]
	[InlineData(typeof(Car2AI_Script), CarPosition.Right, 5f, 350f, -6f, 10f, 20f, 0.1f, 20f, -6f)]
	[InlineData(typeof(Car2AI_Script), CarPosition.Left, -5f, 10f, 4f, 10f, 20f, -0.3f, 20f, 10f)]
	[InlineData(typeof(Car2AI_Script), CarPosition.Left, -0.8f, 340f, 12f, 10f, 20f, -0.3f, 20f, 0f)]
	[InlineData(typeof(Car2AI_Script), CarPosition.CenterLeft, -1f, 358f, -10f, 10f, 20f, -9f, 20f, -10f)]
	[InlineData(typeof(BusAI_Script), CarPosition.Right, 5f, 358f, -5f, 20f, 20f, 0.1f, 40f, -5f)]
	[InlineData(typeof(BusAI_Script), CarPosition.Left, -5f, 10f, 2f, 20f, 20f, -0.3f, 40f, 5f)]
	[InlineData(typeof(BusAI_Script), CarPosition.CenterLeft, -1f, 358f, -5f, 20f, 20f, -9f, 40f, -5f)]
	public void LaneChange(Type script, CarPosition position, float x, float heading, float steer, float torque, float brake, float targetX, float fullTorque, float steerAtZero) {
		MonoBehaviour ai = Vehicle(script, "car", x, 10, position);
		Engine.Step(0.1f);
		Place(ai, x, 59, heading);
		Engine.Step(0.1f);
		Assert.Equal((0f, fullTorque, 0f), Wheels(ai));

		Place(ai, x, 60, heading);
		Engine.Step(0.1f);
		Assert.Equal((steer, torque, brake), Wheels(ai));

		Place(ai, targetX, 70, heading);
		Engine.Step(0.1f);
		Assert.Equal((0f, fullTorque, 0f), Wheels(ai));

		Place(ai, x, 80, heading);
		Engine.Step(0.1f);
		Assert.Equal((0f, fullTorque, 0f), Wheels(ai));

		for (int z = 300; z <= 400; z += 100) {
			Place(ai, x, z);
			((dynamic) ai).setPosition(position);
			Engine.Step(0.1f);
			Assert.Equal((0f, fullTorque, 0f), Wheels(ai));
			Place(ai, x, z + 50);
			Engine.Step(0.1f);
			Assert.Equal((steerAtZero, torque, brake), Wheels(ai));
		}
	}

	/// <summary>
	/// Asleep while the rider is beyond viewDistance, awake once near; hidden once the rider is
	/// destroyAfterDistance ahead; setPosition shows it again with its heading reset, asleep until
	/// the rider is near again.
	/// </summary>
	[Theory]
	[InlineData(typeof(Car1AI_Script))]
	[InlineData(typeof(Car2AI_Script))]
	[InlineData(typeof(BusAI_Script))]
	public void SleepsUntilNearAndHidesOncePassed(Type script) {
		dynamic ai = Vehicle(script, "car", 0, 150, CarPosition.Normal);
		Rigidbody body = ((Component) ai).rigidbody;
		Engine.Step(0.1f);
		Assert.True(body.IsSleeping());

		Place(bike.transform, 0, 51);
		Engine.Step(0.1f);
		Assert.False(body.IsSleeping());
		Place(bike.transform, 0, 0);
		Engine.Step(0.1f);
		Assert.False(body.IsSleeping());

		Place(bike.transform, 0, 179);
		Engine.Step(0.1f);
		Assert.True(body.gameObject.activeSelf);
		Place(bike.transform, 0, 180);
		Engine.Step(0.1f);
		Assert.False(body.gameObject.activeSelf);

		Place(body, 0, 400, 20);
		ai.setPosition(CarPosition.Left);
		Assert.True(body.gameObject.activeSelf);
		Assert.Equal(0f, body.transform.eulerAngles.y);
		Engine.Step(0.1f);
		Assert.True(body.IsSleeping());
	}

	/// <summary>
	/// A forward hit on Collider1 or Collider2 takes that body's velocity; another name does not;
	/// the bus halves its own velocity for such a hit beyond 50.
	/// </summary>
	[Theory]
	[InlineData(typeof(Car1AI_Script), "Collider1", 20f, 7f)]
	[InlineData(typeof(Car1AI_Script), "Truck", 20f, 12f)]
	[InlineData(typeof(Car2AI_Script), "Collider2", 20f, 7f)]
	[InlineData(typeof(BusAI_Script), "Collider1", 20f, 7f)]
	[InlineData(typeof(BusAI_Script), "Collider2", 60f, 6f)]
	public void KeepsPaceWithTheCarAhead(Type script, string name, float ahead, float velocity) {
		Rigidbody body = Vehicle(script, "car", 0, 10, CarPosition.Normal).rigidbody;
		body.velocity = new Vector3(0, 0, 12);
		GameObject car = new GameObject(name);
		Place(car.transform, 0, 10 + ahead);
		car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 7);
		Engine.Step(0.1f);
		Assert.Equal(velocity, body.velocity.z);
	}

	/// <summary>
	/// The rider's BodyCollider entering stops the vehicle of that tag only while braking; a biker
	/// skeleton part stops it either way; any exit releases it.
	/// </summary>
	[Theory]
	[InlineData(typeof(Car1AI_Script), "car1", "BodyCollider", true, true)]
	[InlineData(typeof(Car2AI_Script), "car2", "BodyCollider", false, false)]
	[InlineData(typeof(Car2AI_Script), "car2", "skeleton_Biker_Character_RightUpLeg", false, true)]
	[InlineData(typeof(BusAI_Script), "bus", "skeleton_Biker_Character_Spine", false, true)]
	public void StopZone(Type script, string tag, string entering, bool braking, bool stops) {
		Rigidbody body = Vehicle(script, tag, 0, 10, CarPosition.Normal).rigidbody;
		Engine.Step(0.1f);
		GameGUI.isBreaked = braking;
		bodyCollider.name = entering;
		body.gameObject.SendMessage("OnTriggerEnter", bodyCollider);
		body.velocity = new Vector3(0, 0, 12);
		Engine.Step(0.1f);
		Assert.Equal(stops ? 0 : 12, body.velocity.z);
		Assert.Equal(stops, AI_Enhanced.stopAICar1 || AI_Enhanced.stopAICar2 || AI_Enhanced.stopAIBus);

		body.gameObject.SendMessage("OnTriggerExit", bodyCollider);
		Assert.False(AI_Enhanced.stopAICar1 || AI_Enhanced.stopAICar2 || AI_Enhanced.stopAIBus);
	}

	[Fact]
	public void StartClearsTheStopFlag() {
		Vehicle(typeof(BusAI_Script), "bus", 0, 10, CarPosition.Normal);
		AI_Enhanced.stopAIBus = true;
		Engine.Step(0.1f);
		Assert.False(AI_Enhanced.stopAIBus);
	}

	/// <summary>A contact from BodyCollider freezes Y position and X rotation; another does not.</summary>
	[Theory]
	[InlineData(typeof(Car1AI_Script), "BodyCollider", RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX)]
	[InlineData(typeof(Car2AI_Script), "BodyCollider", RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX)]
	[InlineData(typeof(BusAI_Script), "BodyCollider", RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX)]
	[InlineData(typeof(BusAI_Script), "RoadCollider", (RigidbodyConstraints) 0)]
	public void CrashLock(Type script, string other, RigidbodyConstraints constraints) {
		Rigidbody body = Vehicle(script, "car", 0, 10, CarPosition.Normal).rigidbody;
		bodyCollider.name = other;
		body.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { otherCollider = bodyCollider } } });
		Assert.Equal(constraints, body.constraints);
	}
}
