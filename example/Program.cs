/*
 * Level1.Load lays the scene out and sets screen and platform, then Main drives it through
 * Engine.Frame. The first frame runs every script's Start before any input is given. Each later
 * step either sets mouse input and runs a frame through Level1.Mouse, calls a GameSetup button
 * handler directly, or sends a collision or trigger message to the jeep's scripts. The line
 * printed after a step reads the state those scripts left, so the order of steps is the order of
 * play.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays level1 as the engine would host it: lays the scene out, runs frames, plays the player's
/// part and prints what the game's own scripts did, one line a step.
/// </summary>
public static class Program {
	static void Main () {
		Level1 level = Level1.Load();
		GameSetup setup = level.setup;
		CarController car = level.car;
		Engine.Frame(0.1f);
		Step("1. start", "mission dialog " + Shown(setup.missionStatementDialogue) + ", countdown " + setup.timeText.text);

		setup.btn_Play();
		Engine.Frame(0.1f);
		Step("2. btn_Play", "mission dialog " + Shown(setup.missionStatementDialogue) + ", level dialog " + Shown(setup.levelDialogue));
		// Two seconds at 0.1 s a frame is twenty frames.
		Level1.Run(2f);
		Step("   2 s later", "level dialog " + Shown(setup.levelDialogue) + ", countdown " + setup.timeText.text);

		// Level1.Mouse runs one frame itself, so the pad is held for that frame plus the four
		// frames of Run(0.4f).
		level.Mouse(car.GasPad, true);
		Level1.Run(0.4f);
		Step("3. gas held", "rear motor torque " + level.Wheel(3).motorTorque + ", idle pitch " + car.carIdle_audio.pitch.ToString("0.00"));
		// With no physics, wheel rpm is set by hand and read back as speed on the next frame.
		level.Wheel(2).rpm = level.Wheel(3).rpm = 300;
		Engine.Frame(0.1f);
		Step("   wheels at 300 rpm", "speed " + car.currentSpeed);
		level.Mouse(car.GasPad, false);

		// Holding and then letting go over two frames gives one press and one release of the
		// GearPad.
		level.Mouse(car.GearPad, true);
		level.Mouse(car.GearPad, false);
		level.Mouse(car.GasPad, true);
		Step("4. GearPad, then gas", "forward gear " + car.isForwardGear + ", rear motor torque " + level.Wheel(3).motorTorque);
		level.Mouse(car.GasPad, false);
		level.Mouse(car.BreakPad, true);
		Step("   BreakPad", "brake torque " + level.Wheel(0).brakeTorque + " " + level.Wheel(1).brakeTorque + " " + level.Wheel(2).brakeTorque + " " + level.Wheel(3).brakeTorque + ", rear motor torque " + level.Wheel(3).motorTorque);
		level.Mouse(car.BreakPad, false);

		float before = setup.timePassed;
		// SendMessage calls OnCollisionEnter on each component of the jeep that has it, with the
		// hurdle as the thing hit.
		car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = level.hurdle });
		Step("5. hurdle hit", "countdown " + before.ToString("0.0") + " -> " + setup.timePassed.ToString("0.0"));
		car.gameObject.SendMessage("OnTriggerEnter", level.arrow.targets[0].GetComponent<Collider>());
		Engine.Frame(0.1f);
		Step("   destination 1", "arrow count " + level.arrow.count);

		// The pause and resume handlers are called with no frame between them, so only their
		// direct effects show.
		setup.btn_Pause();
		Step("6. btn_Pause", "timeScale " + Time.timeScale + ", pause dialog " + Shown(setup.pauseDialogue));
		setup.btn_Resume();
		Step("   btn_Resume", "timeScale " + Time.timeScale + ", pause dialog " + Shown(setup.pauseDialogue));

		car.gameObject.SendMessage("OnTriggerEnter", level.arrow.targets[1].GetComponent<Collider>());
		// LookAtTarget sets isLevelFinish on a frame once count reaches the two targets; the three
		// frames give the scripts time to react.
		Level1.Run(0.3f);
		Step("7. destination 2", "arrow count " + level.arrow.count + ", level finished " + setup.isLevelFinish + ", success dialog " + Shown(setup.successDialogue) + ", LevelOpen " + PlayerPrefs.GetInt("LevelOpen"));
	}

	/// <summary>
	/// Reads the object's own active flag, not activeInHierarchy, so a child of a hidden parent
	/// still shows as shown.
	/// </summary>
	static string Shown (GameObject o) {
		return o.activeSelf ? "shown" : "hidden";
	}

	static void Step (string step, string what) {
		Console.WriteLine("== " + step + ": " + what);
	}
}
