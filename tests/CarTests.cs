using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarTests {
	readonly Level1 level;

	public CarTests () {
		Engine.Reset();
		level = Level1.Load();
		Engine.Frame(0.05f);
	}

	void Hold (GameObject pad) {
		Input.mousePosition = level.ScreenPoint(pad);
		Input.mouseHeld = true;
	}

	[Fact]
	public void HoldingTheMouseOnGasPadDrivesTheRearWheels () {
		Hold(level.car.GasPad);
		Level1.Run(0.5f);
		Assert.Equal(0.6f * 500, level.Wheel(2).motorTorque, 3);
		Assert.Equal(0.6f * 500, level.Wheel(3).motorTorque, 3);
		Assert.Equal(0, level.Wheel(0).motorTorque);
	}
}
