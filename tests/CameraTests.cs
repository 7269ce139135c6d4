/*
 * Drives one level scene through the camera's features in order. A start zone sets height and y
 * before its controller runs. The camera then follows the girl within bounds written into
 * CameraFollow's private max and min fields. A timed shake follows, then a CameraAction that pans
 * to a lift while the lift starts. Last come a CameraSmooth zone that changes height and a
 * SetCameraPosition zone that replaces the bounds until the girl leaves. Each block reads the
 * camera state the one before left behind, so the blocks must keep their order.
 */
using UnityEngine;
using Xunit;

public class CameraTests : EngineTest
{
	[Fact]
	public void J19_CameraFollowsShakesPansToItsObjectAndReframesNearItsZones()
	{
		CameraFollow follow = null;
		CameraAction action = null;
		Lift lift = null;
		var level = new LevelScene(l =>
		{
			follow = l.camera.GetComponent<CameraFollow>();
			EngineHost.SetField(follow, "max", new Vector2(30, 10));
			EngineHost.SetField(follow, "min", new Vector2(-30, -10));
			// The zone that snaps the camera at start may start before the controller.
			l.camera.AddComponent<CameraSmoothController>().enabled = false;
			LevelScene.Add<CameraSmooth>(new GameObject("SnapZone"), ("workDistance", 3f), ("newHeight", 0.5f), ("moveOnStart", true), ("yPosOnStart", 2f))
				.transform.position = new Vector3(-40, 0, 0);
			lift = LevelScene.Add<Lift>(new GameObject("Lift", typeof(AudioSource)), ("Speed", 2f), ("maxDistance", 4f));
			GameObject a = new GameObject("CameraAction");
			a.transform.position = new Vector3(-20, 0, 0);
			action = LevelScene.Add<CameraAction>(a, ("useObject", lift.gameObject));
			LevelScene.Add<CameraSmooth>(new GameObject("Smooth"), ("workDistance", 3f), ("newHeight", 0.2f), ("speed", 2f)).transform.position = new Vector3(10, 0, 0);
			LevelScene.Add<SetCameraPosition>(new GameObject("Zone"), ("workDistance", 3f), ("newMax", new Vector2(25, 3)), ("newMin", new Vector2(15, -3)))
				.transform.position = new Vector3(40, 0, 0);
		});
		Transform cam = level.camera.transform, girl = level.player1.transform;
		// With the controller still disabled, the SnapZone's moveOnStart already applies its
		// newHeight of 0.5 on the first frame.
		EngineHost.Frame();
		Assert.Equal(0.5f, follow.height);
		// Once the controller runs, height falls back to 0 while the camera keeps the zone's
		// yPosOnStart of 2 in y.
		level.camera.GetComponent<CameraSmoothController>().enabled = true;
		EngineHost.Run(2);
		Assert.Equal(0f, follow.height);
		Assert.Equal(0f, cam.position.x, 1);
		Assert.Equal(2f, cam.position.y, 1);

		girl.position = new Vector3(100, 0, 0);
		EngineHost.Run(2);
		// With the girl far right, the camera stops at 25.8, short of max.x 30; the same 4.2 gap
		// shows up in the zone bounds asserted below.
		Assert.Equal(25.8f, cam.position.x, 1);

		// A shake with duration 0.1 sets shakeVector at once, and 0.2 s later it is zero again.
		follow.Shake(new Vector2(0.5f, 0), 0.1f, false);
		Assert.Equal(new Vector2(0.5f, 0), follow.shakeVector);
		EngineHost.Run(0.2f);
		Assert.Equal(Vector2.zero, follow.shakeVector);

		// Use makes the CameraAction the tracked object on the next frame; the lift is moving
		// within 0.9 s and tracking is released a second after that.
		action.Use();
		EngineHost.Frame();
		Assert.Equal(action.transform, follow.trackingObject);
		EngineHost.Run(0.9f);
		Assert.True(lift.liftMoving);
		EngineHost.Run(1);
		Assert.Null(follow.trackingObject);

		girl.position = new Vector3(10, 0, 0);
		EngineHost.Run(1);
		Assert.Equal(0.2f, follow.height, 3);
		girl.position = new Vector3(40, 0, 0);
		EngineHost.Run(1);
		Assert.Equal(0f, follow.height, 3);
		// The zone's newMax (25, 3) and newMin (15, -3) arrive with x pulled in by 4.2, so 25 -
		// 4.2 = 20.8 and 15 + 4.2 = 19.2, while y is kept.
		Assert.Equal(new Vector2(20.8f, 3), follow.max);
		Assert.Equal(new Vector2(19.2f, -3), follow.min);
		EngineHost.Run(2);
		Assert.Equal(20.8f, cam.position.x, 1);

		// Leaving the zone restores the first bounds in one frame, with max (30, 10) stored as
		// (25.8, 10) as before.
		girl.position = new Vector3(100, 0, 0);
		EngineHost.Frame();
		Assert.Equal(new Vector2(25.8f, 10), follow.max);
		Assert.Empty(EngineHost.errors);
	}
}
