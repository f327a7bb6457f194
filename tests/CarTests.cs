/*
 * Checks the jeep's controller in level1 by driving it with the mouse through Level1.Mouse or with
 * fingers through Input.touches, running frames, then reading the wheel colliders, pad sprites,
 * audio and speed. xUnit builds a new CarTests for each test, so the constructor's Engine.Reset
 * and Level1.Load give every test a fresh scene and fresh static time, input, prefs and platform.
 * That static state is also why parallel runs are turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarTests {
	readonly Level1 level;
	readonly CarController car;

	public CarTests () {
		Engine.Reset();
		level = Level1.Load();
		car = level.car;
	}

	/// <summary>
	/// With the camera at the origin, an orthographic size of 5 and a 480-pixel-high screen there
	/// are 48 pixels a unit, so the GasPad at (6, -3) touches at (688, 96).
	/// </summary>
	Touch Finger (GameObject o, TouchPhase phase) {
		return new Touch { position = level.ScreenPoint(o), phase = phase };
	}

	[Fact]
	public void HoldingTheMouseOnGasPadDrivesTheRearWheels () {
		Engine.Frame(0.1f);
		level.Mouse(car.GasPad, true);
		Level1.Run(0.4f);
		// The expected torque is 0.6 of the enginePower of 500 set in Load, so 300.
		Assert.Equal(0.6f * 500, level.Wheel(2).motorTorque, 3);
		Assert.Equal(0.6f * 500, level.Wheel(3).motorTorque, 3);
		Assert.Equal(0, level.Wheel(0).motorTorque);
		Assert.Equal(1.05f, car.carIdle_audio.pitch, 3);
		level.Mouse(car.GasPad, false);
		Assert.Equal(0, level.Wheel(3).motorTorque);
		// The brake after letting go equals the deacclerationSpeed of 10 set in Load.
		Assert.Equal(10, level.Wheel(3).brakeTorque);
		Assert.Equal(1.03f, car.carIdle_audio.pitch, 3);
	}

	[Fact]
	public void BreakPadBrakesAllWheelsAndGearPadReversesTheGas () {
		Engine.Frame(0.1f);
		level.Mouse(car.BreakPad, true);
		for (int i = 0; i < 4; i++) {
			// The expected torque is 0.05 of the Rigidbody mass of 1500, so 75.
			Assert.Equal(1500 * 0.05f, level.Wheel(i).brakeTorque, 3);
		}
		Assert.Equal(0, level.Wheel(3).motorTorque);
		Assert.Equal(car.Center_of_Mass_Break, car.rigidbody.centerOfMass);
		level.Mouse(car.BreakPad, false);
		level.Mouse(car.GearPad, true);
		level.Mouse(car.GearPad, false);
		Assert.Equal(car.gearReverse, car.GearPad.GetComponent<SpriteRenderer>().sprite);
		level.Mouse(car.GasPad, true);
		Assert.Equal(-300, level.Wheel(3).motorTorque, 3);
	}

	[Fact]
	public void ReleasingAwayFromThePadsKeepsGas () {
		Engine.Frame(0.1f);
		level.Mouse(car.GasPad, true);
		// The mouse comes up over the hurdle, which has no Collider, and the gas is expected to
		// stay on.
		level.Mouse(level.hurdle, false);
		Level1.Run(0.2f);
		Assert.Equal(300, level.Wheel(3).motorTorque, 3);
	}

	[Fact]
	public void NoTorqueAboveMaxSpeed () {
		Engine.Frame(0.1f);
		// The test expects 500 rpm to read as a speed of 90, above the maxSpeed of 80, so the gas
		// gives no torque.
		level.Wheel(3).rpm = 500;
		level.Mouse(car.GasPad, true);
		Engine.Frame(0.1f);
		Assert.Equal(90, car.currentSpeed);
		Assert.Equal(0, level.Wheel(3).motorTorque);
	}

	[Fact]
	public void TouchDrivesWithFingersAndLiftingReleasesOnAndroid () {
		Application.platform = RuntimePlatform.Android;
		// These 21 frames give the idle audio time to start before fingers are used.
		Level1.Run(2.1f);
		Assert.True(car.carIdle_audio.isPlaying);
		Input.touches = new[] { Finger(car.GasPad, TouchPhase.Began), Finger(car.joystick, TouchPhase.Began) };
		Engine.Frame(0.1f);
		Input.touches = new[] { Finger(car.GasPad, TouchPhase.Stationary) };
		Level1.Run(0.3f);
		Assert.Equal(300, level.Wheel(3).motorTorque, 3);
		Assert.Equal(car.joyReverse, car.joystick.GetComponent<SpriteRenderer>().sprite);
		Input.touches = new Touch[0];
		Engine.Frame(0.1f);
		Assert.Equal(0, level.Wheel(3).motorTorque);
	}

	[Fact]
	public void TwoFingersShiftAndDriveAtOnce () {
		Application.platform = RuntimePlatform.IPhonePlayer;
		Engine.Frame(0.1f);
		// Both fingers begin in the same frame, so the shift and the gas must both be seen at
		// once.
		Input.touches = new[] { Finger(car.GearPad, TouchPhase.Began), Finger(car.GasPad, TouchPhase.Began) };
		Engine.Frame(0.1f);
		Assert.False(car.isForwardGear);
		Assert.Equal(-300, level.Wheel(3).motorTorque, 3);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, 0)]
	[InlineData(RuntimePlatform.IPhonePlayer, 0)]
	[InlineData((RuntimePlatform)2, 300)]
	public void LiftingAllFingersReleasesGasOnlyOnAndroidAndIPhone (RuntimePlatform platform, float torque) {
		// Before the idle loop plays, only the platform check can release the gas.
		Application.platform = platform;
		Engine.Frame(0.1f);
		Input.touches = new[] { Finger(car.GasPad, TouchPhase.Began) };
		Engine.Frame(0.1f);
		Input.touches = new Touch[0];
		Engine.Frame(0.1f);
		Assert.Equal(torque, level.Wheel(3).motorTorque, 3);
	}

	[Fact]
	public void StartPlacesThePadsAndReadsPrefsAndSounds () {
		// The width is changed before the first frame so that Start sees 1600, while gasY is read
		// before Start moves the pad.
		Screen.width = 1600;
		PlayerPrefs.SetInt("steer", 30);
		PlayerPrefs.SetInt("fourwheeldrive", 1);
		float gasY = level.ScreenPoint(car.GasPad).y;
		Engine.Frame(0.1f);
		Assert.Equal(1600 - 140, level.ScreenPoint(car.GasPad).x, 3);
		Assert.Equal(gasY, level.ScreenPoint(car.GasPad).y, 3);
		Assert.Equal(1600 - 360, level.ScreenPoint(car.BreakPad).x, 3);
		Assert.Equal(1600 - 160, level.ScreenPoint(car.GearPad).x, 3);
		Assert.Equal(9, car.divider);
		Assert.Equal("Car Idle", car.sound_carIdle.name);
		Assert.Equal("Car RaceUp", car.sound_raceUp.name);
		Assert.False(car.carIdle_audio.isPlaying);
		level.Mouse(car.GasPad, true);
		Level1.Run(2f);
		Assert.True(car.carIdle_audio.isPlaying);
		Assert.Equal(300, level.Wheel(0).motorTorque, 3);
		// Letting go away from the pads before pressing BreakPad shows that braking alone takes
		// the front torque to zero.
		level.Mouse(level.hurdle, false);
		level.Mouse(car.BreakPad, true);
		Assert.Equal(0, level.Wheel(0).motorTorque);
	}

	[Fact]
	public void EachFrameSteersSpinsTheTyresAndReadsTheSpeed () {
		car.steer = 20;
		level.Wheel(3).rpm = 100;
		Engine.Frame(0.1f);
		Assert.Equal(20, level.Wheel(1).steerAngle);
		Assert.Equal(Quaternion.Euler(0, 20, 0).y, car.frdisks[1].localRotation.y, 4);
		// One rpm turns 6 degrees a second, so 100 rpm over a 0.1 s frame is 60 degrees; only the
		// x parts of the quaternions are compared.
		Assert.Equal(Quaternion.Euler(100 * 6 * 0.1f, 0, 0).x, car.tyre[3].localRotation.x, 4);
		Assert.Equal(18, car.currentSpeed);
		PlayerPrefs.SetInt("steering", 1);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Engine.Frame(0.1f);
		Assert.Equal(Quaternion.Euler(0, 10, 0).y, car.frdisks[0].localRotation.y, 4);
	}

	[Fact]
	public void SixTyresSpinWithMoreTires () {
		car.isGameHasMoreTires = true;
		// The extra wheels reuse colliders 2 and 3, so tyres 4 and 5 are expected to turn as tyres
		// 2 and 3 do.
		car.wheels = new[] { car.wheels[0], car.wheels[1], car.wheels[2], car.wheels[3], car.wheels[2], car.wheels[3] };
		car.tyre = new[] { car.tyre[0], car.tyre[1], car.tyre[2], car.tyre[3], new GameObject("Tyre4").transform, new GameObject("Tyre5").transform };
		level.Wheel(2).rpm = 100;
		Engine.Frame(0.1f);
		Assert.Equal(car.tyre[2].localRotation.x, car.tyre[4].localRotation.x, 4);
		Assert.NotEqual(0, car.tyre[4].localRotation.x);
	}

	[Fact]
	public void PauseHoldsTheCarAndOtherScriptsStopItsInput () {
		Engine.Frame(0.1f);
		level.Mouse(car.GasPad, true);
		car.Pause(true);
		Level1.Run(0.2f);
		// The expected hold is 0.9 of the mass of 1500, so 1350.
		Assert.Equal(1500 * 0.9f, level.Wheel(0).brakeTorque, 3);
		Assert.Equal(0, level.Wheel(3).motorTorque);
		car.Pause(false);
		Engine.Frame(0.1f);
		Assert.Equal(300, level.Wheel(3).motorTorque, 3);

		level.Mouse(car.GasPad, false);

		// After a crash message, and then with the game marked not started, a GearPad press is
		// expected to leave the gear forward.
		car.gameObject.SendMessage("SetGameOverWithCrash", true);
		level.Mouse(car.GearPad, true);
		level.Mouse(car.GearPad, false);
		Assert.True(car.isForwardGear);
		car.gameObject.SendMessage("SetGameOverWithCrash", false);
		car.isGameStarted(false);
		level.Mouse(car.GearPad, true);
		Assert.True(car.isForwardGear);
	}

	[Fact]
	public void DefaultResetsTheGearAndSoundStopStopsTheIdle () {
		Level1.Run(2.1f);
		level.Mouse(car.GearPad, true);
		car.Default();
		Assert.Equal(car.gearForward, car.GearPad.GetComponent<SpriteRenderer>().sprite);
		car.SoundStop();
		Assert.False(car.carIdle_audio.isPlaying);
	}
}
