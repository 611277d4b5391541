using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Coins, the chase camera, the waypoint gizmos and the car controller.</summary>
public class GameTests : SceneTest {
	private CoinCollisionDetection Coin() {
		GameObject coin = new GameObject("Coin");
		coin.transform.position = new Vector3(0, 1, 20);
		coin.AddComponent<AudioSource>();
		return coin.AddComponent<CoinCollisionDetection>();
	}

	/// <summary>
	/// Collected once inside the square, with its sound, hidden 0.5 s later; set active again, it is
	/// collected again.
	/// </summary>
	[Fact]
	public void CoinIsCollectedOnceAndHidden() {
		CoinCollisionDetection coin = Coin();
		GameControl game = GameControl.GetInstance();
		Place(bike.transform, 5, 15);
		Engine.Step(0.25f);
		Assert.Equal((1, 50, true), (game.coins, game.score, coin.audio.isPlaying));
		Engine.Step(0.25f);
		Assert.Equal((1, 50, true), (game.coins, game.score, coin.gameObject.activeSelf));
		Engine.Step(0.25f);
		Assert.False(coin.gameObject.activeSelf);

		coin.gameObject.SetActive(true);
		Engine.Step(0.25f);
		Assert.Equal((2, 100), (game.coins, game.score));
	}

	/// <summary>Outside the square it is not collected; passed by 25 it hides.</summary>
	[Theory]
	[InlineData(5.5f, 20f, true)]
	[InlineData(0f, 45f, false)]
	public void CoinOutOfReach(float x, float z, bool active) {
		CoinCollisionDetection coin = Coin();
		Place(bike.transform, x, z);
		Engine.Step(0.25f);
		Assert.Equal((0, false, active), (GameControl.GetInstance().coins, coin.audio.isPlaying, coin.gameObject.activeSelf));
	}

	/// <summary>
	/// Behind the target by distance, damped toward height above it, looking at a point 4 above it
	/// and TransformPosZ ahead.
	/// </summary>
	[Fact]
	public void CameraFollowsBehindAndAbove() {
		Place(bike.transform, 0, 50);
		CameraSmoothFollow follow = new GameObject("Camera").AddComponent<CameraSmoothFollow>();
		follow.target = bike.transform;
		follow.TransformPosZ = 10;
		Engine.Step(0.1f);
		// Height: Lerp(0, 5, 2 * 0.1) = 1. Looking from (0, 1, 40) at (0, 4, 60), pitched up.
		Assert.Equal("(0.0, 1.0, 40.0)", follow.transform.position.ToString());
		Assert.Equal(360 - Math.Atan2(3, 20) * 180 / Math.PI, follow.transform.eulerAngles.x, 3);
		Assert.Equal(0, follow.transform.eulerAngles.y, 3);
	}

	/// <summary>On a ragdoll, over its hips at height 15, 10 back, turning to look down.</summary>
	[Fact]
	public void CameraOverRagdollHips() {
		GameObject ragdoll = new GameObject("SuperRiderRagdoll(Clone)");
		Child(Child(ragdoll, "skeleton_Biker_Character_Reference", 0, 0), "skeleton_Biker_Character_Hips", 2, 50);
		CameraSmoothFollow follow = new GameObject("Camera").AddComponent<CameraSmoothFollow>();
		follow.target = ragdoll.transform;
		Engine.Step(0.1f);
		// Height: Lerp(0, 15, 2 * 0.1) = 3; a tenth of the way to 70 degrees down.
		Assert.Equal("(2.0, 3.0, 40.0)", follow.transform.position.ToString());
		Assert.Equal(7, follow.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void WaypointGizmosDrawASphereOnTheGroupAndEachWaypoint() {
		GameObject group = new GameObject("Waypoints");
		group.AddComponent<DrawWaypointGizmos_Script>();
		Child(group, "Waypoint1", 0, 5);
		Child(group, "Waypoint2", 3, 10);
		StringWriter drawn = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(drawn);
		Engine.DrawGizmos();
		Console.SetOut(console);
		Assert.Equal("sphere at (0.0, 0.0, 0.0) radius 1\nsphere at (0.0, 0.0, 5.0) radius 1\nsphere at (3.0, 0.0, 10.0) radius 1\n", drawn.ToString());
	}

	[Fact]
	public void CarControllerKeepsItsMaxTorque() {
		CarControllerScript controller = new GameObject("Car").AddComponent<CarControllerScript>();
		Engine.Step(0.1f);
		Assert.Equal(50, controller.maxTorque);
	}
}
