/*
 * Checks the camera through the CameraManager singleton once Play has set up the scene. It covers
 * the five-step cycle of named angles with each angle's field of view, near clip plane and saved
 * preference. It also covers where the follow camera sits and aims for each angle, and how the
 * underwater overlay switches on the camera's height. AssertNear passes when two positions lie
 * closer than a tolerance, 0.05 unless given.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	static void AssertNear(Vector3 Expected, Vector3 Actual, float Tolerance= 0.05f)
	{
		Assert.True(Vector3.Distance(Expected, Actual)<Tolerance, "expected " + Expected + ", was " + Actual);
	}

	[Fact]
	public void NextCameraAngleCyclesTheNamedAnglesWithFirstPersonCloseAndHalfWide()
	{
		Play.EnterWithJoystick();
		Camera Main= CameraManager.Instance.MainCamera;
		CameraManager.Instance.SetCameraFOV(80f);
		// Names[Step] is the label shown after the Step+1-th call, so angle 1 is first person and
		// angle 0, reached again after the fifth call, is third person.
		string[] Names= {"1st Person Camera", "Side Camera", "Far Camera", "Cinematic Chase Camera", "3rd Person Camera"};
		for(int Step=0; Step<5; Step++)
		{
			CameraManager.Instance.NextCameraAngle();
			Assert.Equal((Step+1)%5, CameraManager.Instance.CameraAngle);
			Assert.Equal(Names[Step], IngameMessageManager.Instance.MessageLabel.text);
			// Only first person lowers the field of view, by halving the part above 60: 80 gives
			// 60+(80-60)/2=70, and the later 100 gives 60+40/2=80.
			Assert.Equal((Step==0)?70f:80f, Main.fieldOfView);
			Assert.Equal((Step==0)?0.01f:0.1f, Main.nearClipPlane);
			Assert.Equal((Step+1)%5, PlayerPrefs.GetInt("CameraAngle"));
		}

		// A controller's top button; in first person a new FOV is halved above 60 too.
		Play.Press(KeyCode.JoystickButton3);
		Assert.Equal(1, CameraManager.Instance.CameraAngle);
		CameraManager.Instance.SetCameraFOV(100f);
		Assert.Equal(80f, Main.fieldOfView);
	}

	[Fact]
	public void TheFollowCameraPlacesItselfForEachAngleAndPitchesWithTheSlope()
	{
		Play.EnterWithJoystick();
		Transform Main= CameraManager.Instance.MainCamera.transform;
		Transform Anchor= Play.Active.Camera3rdPersonTransform;
		AssertNear(Anchor.position+new Vector3(0f, 3f, -6f), Main.position);
		Vector3 ToCar= (Anchor.position+(Vector3.up*1.5f))-Main.position;
		// A dot product above 0.999 allows about 2.6 degrees between the camera's forward and the
		// aim point 1.5 above the anchor.
		Assert.True(Vector3.Dot(Main.forward, ToCar/ToCar.magnitude)>0.999f);

		// Nose down: the camera rises up to 0.9.
		Play.Active.Container.transform.rotation= Quaternion.Euler(20f, 0f, 0f);
		EngineHost.Run(1f);
		// The 3 of the rest offset plus the 0.9 rise, compared to two decimals after a second of
		// settling.
		Assert.Equal(3.9f, Main.position.y-Anchor.position.y, 2);
		Play.Active.Container.transform.rotation= Quaternion.identity;
		EngineHost.Run(1f);

		CameraManager.Instance.NextCameraAngle();
		EngineHost.Frame();
		AssertNear(Play.Active.Camera1stPersonTransform.position, Main.position);
		CameraManager.Instance.NextCameraAngle();
		EngineHost.Frame();
		AssertNear(Anchor.position+new Vector3(-2.5f, 2.5f, -2.5f), Main.position);
		CameraManager.Instance.NextCameraAngle();
		EngineHost.Run(3f);
		Vector3 Far= Anchor.position+new Vector3(0f, 10f, -15f);
		// The wider 0.5 tolerance and three seconds of frames leave room for the far view to ease
		// in.
		AssertNear(Far, Main.position, 0.5f);

		// The cinematic chase eases into the same place.
		CameraManager.Instance.NextCameraAngle();
		Main.position= Anchor.position;
		EngineHost.Frame();
		// Far lies about 18 units from the anchor, since the square root of 10²+15² is 18.03, so
		// staying over 15 away after one frame shows the camera moves gradually rather than
		// jumping.
		Assert.True(Vector3.Distance(Far, Main.position)>15f);
		EngineHost.Run(5f);
		AssertNear(Far, Main.position, 0.5f);
	}

	[Fact]
	public void TheUnderwaterOverlayFollowsTheMainCamerasDepth()
	{
		Play.Launch();
		CameraManager.Instance.MainCamera.transform.position= new Vector3(0f, -2f, 0f);
		EngineHost.Frame();
		Assert.True(CameraManager.Instance.UnderwaterUIOverlay.activeSelf);
		CameraManager.Instance.MainCamera.transform.position= new Vector3(0f, 2f, 0f);
		EngineHost.Frame();
		Assert.False(CameraManager.Instance.UnderwaterUIOverlay.activeSelf);
	}
}
