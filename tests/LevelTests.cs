/*
 * Drives Level1 through its game flow and checks how GameSetup, the car, the helicopter and the
 * direction arrow respond. Each test gets a fresh scene from the constructor. Contacts are
 * simulated by sending Unity message names straight to vehicle objects, and time advances by one
 * step with Engine.Frame or over a span with Level1.Run. Results are read back from GameSetup
 * fields, dialog activity, Time.timeScale and PlayerPrefs.
 */
using System;
using System.IO;
using GssAdSdk;
using UnityEngine;
using Xunit;

public class LevelTests {
	readonly Level1 level;
	readonly GameSetup setup;

	/// <summary>
	/// Reset runs before Load so each test starts from the same engine state, and one 0.1 s frame
	/// lets the loaded scene advance before a test acts.
	/// </summary>
	public LevelTests () {
		Engine.Reset();
		level = Level1.Load();
		setup = level.setup;
		Engine.Frame(0.1f);
	}

	/// <summary>
	/// Scales by the reciprocal of the length; a zero vector would give non-finite components, so
	/// callers pass two distinct positions.
	/// </summary>
	static Vector3 Unit (Vector3 v) {
		return v * (1 / v.magnitude);
	}

	/// <summary>
	/// Fakes a trigger contact by invoking the vehicle's OnTriggerEnter handlers with the
	/// destination's Collider, with no physics step.
	/// </summary>
	void Enter (GameObject vehicle, Transform destination) {
		vehicle.SendMessage("OnTriggerEnter", destination.GetComponent<Collider>());
	}

	/// <summary>
	/// Both pop-ups get an Animation so tests can ask which clip plays, and the child arrow gets
	/// the level arrow's targets so the helicopter's own count can be checked.
	/// </summary>
	HeliPlay AddHelicopter (out LookAtTarget arrow) {
		GameObject heli = new GameObject("SwatHeli");
		HeliPlay play = heli.AddComponent<HeliPlay>();
		play.popUpGood = new GameObject("Good");
		play.popUpGood.AddComponent<Animation>();
		play.popUpBad = new GameObject("Bad");
		play.popUpBad.AddComponent<Animation>();
		GameObject arrowObject = new GameObject("Arrow");
		arrowObject.transform.parent = heli.transform;
		arrow = arrowObject.AddComponent<LookAtTarget>();
		arrow.targets = level.arrow.targets;
		return play;
	}

	[Fact]
	public void TheCarReachingBothDestinationsFinishesTheLevel () {
		// The arrow must start facing the first target, within 0.001 of the unit direction to it.
		Transform first = level.arrow.targets[0], second = level.arrow.targets[1];
		Vector3 pointing = level.arrow.transform.rotation * Vector3.forward;
		Assert.True(Vector3.Distance(Unit(first.position - level.arrow.transform.position), pointing) < 0.001f);
		setup.btn_Play();
		// Reaching the first target raises the count to 1 and destroys the target, which Unity
		// then reports as false; the arrow must then face the second target.
		Enter(level.car.gameObject, first);
		Engine.Frame(0.1f);
		Assert.Equal(1, level.arrow.count);
		Assert.False(first);
		pointing = level.arrow.transform.rotation * Vector3.forward;
		Assert.True(Vector3.Distance(Unit(second.position - level.arrow.transform.position), pointing) < 0.001f);
		// The second target ends the level: within 0.2 s the success dialog shows, timeScale is 0
		// and LevelOpen becomes 1.
		Enter(level.car.gameObject, second);
		Level1.Run(0.2f);
		Assert.True(setup.isLevelFinish);
		Assert.True(setup.successDialogue.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void FinishingAnEarlierLevelKeepsTheHighestOpen () {
		// With LevelOpen already 3, finishing must not lower it; setting isLevelFinish directly
		// skips driving the car.
		PlayerPrefs.SetInt("LevelOpen", 3);
		setup.btn_Play();
		setup.isLevelFinish = true;
		Engine.Frame(0.1f);
		Assert.True(setup.successDialogue.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void ADestinationTagOnACollisionDoesNothing () {
		float left = setup.timePassed;
		// A destination reached through a collision instead of a trigger is ignored, so the only
		// change to timePassed is the 0.1 s frame, compared to 3 decimals.
		level.car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = level.arrow.targets[0].gameObject });
		Engine.Frame(0.1f);
		Assert.Equal(0, level.arrow.count);
		Assert.True(level.arrow.targets[0]);
		Assert.Equal(left - 0.1f, setup.timePassed, 3);
	}

	[Fact]
	public void TheHelicopterReachesADestinationAndItsPadGoesLater () {
		LookAtTarget arrow;
		HeliPlay heli = AddHelicopter(out arrow);
		Transform destination = level.arrow.targets[0];
		// The pad that parents the destination outlives it past the first frame and is gone within
		// 2 s.
		GameObject landing = new GameObject("Landing");
		destination.parent = landing.transform;
		Enter(heli.gameObject, destination);
		Engine.Frame(0.1f);
		Assert.True(heli.popUpGood.animation.IsPlaying("timeReduced"));
		Assert.Equal(1, arrow.count);
		Assert.False(destination);
		Assert.True(landing);
		Level1.Run(2f);
		Assert.False(landing);
	}

	[Fact]
	public void HurdlesCostTheCarTimeAndCrashTheHelicopterLater () {
		setup.btn_Play();
		// No frame runs between hit and check, so the penalty lands at once: timePassed reads 115.
		level.car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = level.hurdle });
		Assert.Equal(115, setup.timePassed);
		Assert.True(level.car.popUp.animation.IsPlaying("timeReduced"));

		LookAtTarget arrow;
		HeliPlay heli = AddHelicopter(out arrow);
		// For the helicopter the hurdle plays the bad pop-up and the crash is delayed: none at 2.9
		// s, the crash dialog by 3.3 s.
		heli.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = level.hurdle });
		Assert.True(heli.popUpBad.animation.IsPlaying("timeReduced"));
		Level1.Run(2.9f);
		Assert.False(setup.isCrashed);
		Level1.Run(0.4f);
		Assert.True(setup.crashDialogue.activeSelf);
	}

	[Fact]
	public void PlayHidesTheMissionShowsTheLevelForTwoSecondsAndRestartsTheCountdown () {
		// The second spent before Play does not count: 2.1 s after Play the label reads 118/120.
		Assert.True(setup.missionStatementDialogue.activeSelf);
		Assert.Equal("120/120", setup.timeText.text);
		Level1.Run(1f);
		setup.btn_Play();
		Assert.False(setup.missionStatementDialogue.activeSelf);
		Assert.True(setup.levelDialogue.activeSelf);
		Assert.True(setup.joyStick.activeSelf && setup.jumpButton.activeSelf && setup.timeBar.activeSelf && setup.pauseButton.activeSelf);
		Level1.Run(2.1f);
		Assert.False(setup.levelDialogue.activeSelf);
		Assert.Equal("118/120", setup.timeText.text);
	}

	[Fact]
	public void EscapePausesTheCountdownAndResumeGoesOn () {
		setup.btn_Play();
		// Adding Escape to Input.keysDown makes the next frame see a key press; while paused a
		// further second leaves timePassed unchanged.
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(setup.pauseDialogue.activeSelf);
		Assert.False(setup.joyStick.activeSelf);
		float left = setup.timePassed;
		Level1.Run(1f);
		Assert.Equal(left, setup.timePassed);
		setup.btn_Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.False(setup.pauseDialogue.activeSelf);
		Assert.True(setup.joyStick.activeSelf);
	}

	[Theory]
	[InlineData(true, true, "crashDialogue")]
	[InlineData(false, true, "gameOverDialogue")]
	[InlineData(false, false, "timeUpDialogue")]
	public void EndDialogsTakeCrashOverGameOverOverTimeUp (bool crashed, bool over, string shown) {
		// timePassed 0 means time has run out, and the flags choose one dialog; GameObject.Find
		// returns only active objects, so exactly the shown dialog is found.
		setup.btn_Play();
		setup.timePassed = 0;
		setup.isCrashed = crashed;
		setup.gameOver = over;
		Engine.Frame(0.1f);
		foreach (string dialog in new[] { "crashDialogue", "gameOverDialogue", "timeUpDialogue" }) {
			Assert.Equal(dialog == shown, GameObject.Find(dialog) != null);
		}
		Assert.Equal(0, Time.timeScale);
		Assert.False(setup.joyStick.activeSelf);
	}

	[Fact]
	public void ButtonsLoadTheMainTheNextAndTheSameLevel () {
		// After btn_next the old scene's MainCamera is gone; btn_restart reloads index 2 and
		// btn_main goes to index 0.
		setup.btn_next();
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Null(GameObject.Find("MainCamera"));
		setup.btn_restart();
		Assert.Equal(2, Application.loadedLevel);
		setup.btn_main();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Level2TurnsTheTransportAndItsControlsOnAndOff () {
		Application.levels[1] = "level2";
		// The Rotation starts disabled, so turning proves Play enabled it: 90 degrees per second
		// over one 0.1 s frame gives 9 degrees about y, compared by quaternion y to 4 decimals.
		Rotation rotation = setup.transport.AddComponent<Rotation>();
		rotation.speed = 90;
		rotation.enabled = false;
		setup.transport.SetActive(true);
		setup.btn_Play();
		Engine.Frame(0.1f);
		Assert.True(setup.arrow.activeSelf && setup.race.activeSelf && setup.gear.activeSelf && setup.brake.activeSelf);
		Assert.Equal(Quaternion.Euler(0, 9, 0).y, setup.transport.transform.rotation.y, 4);
		setup.btn_Pause();
		Assert.False(rotation.enabled || setup.arrow.activeSelf || setup.race.activeSelf || setup.gear.activeSelf || setup.brake.activeSelf);
		Assert.False(setup.joyStick.activeSelf || setup.jumpButton.activeSelf);
	}

	[Fact]
	public void Level3TurnsBothJoysticksOnAndOff () {
		Application.levels[1] = "level3";
		setup.btn_Play();
		Assert.True(setup.joyStick.activeSelf && setup.joyStickRight.activeSelf);
		Assert.False(setup.jumpButton.activeSelf);
		setup.btn_Pause();
		Assert.False(setup.joyStick.activeSelf || setup.joyStickRight.activeSelf);
	}

	[Fact]
	public void Level4ShowsHealthAndFinishesOnceTheEnemiesAreDown () {
		Application.levels[1] = "level4";
		// The first frame confirms nothing (input, radar, health bar) is switched on before Play.
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		FPSInputController input = player.AddComponent<FPSInputController>();
		input.enabled = false;
		RadarSystem radar = player.AddComponent<RadarSystem>();
		player.AddComponent<PlayerHealth>().maxHealth = 80;
		GunHanddle gun = player.AddComponent<GunHanddle>();
		gun.Zoom(true);
		setup.maxEnemyCount = 3;
		Engine.Frame(0.1f);
		Assert.False(radar.enabled || setup.healthBar.activeSelf);
		setup.btn_Play();
		Engine.Frame(0.1f);
		Assert.True(input.enabled && radar.enabled && setup.healthBar.activeSelf);
		// Values are zero-padded: health 80 shows as 080/080, zero of three enemies as 00/03.
		Assert.Equal("080/080", setup.playerHealthText.text);
		Assert.Equal("00/03", setup.enemyShootText.text);
		// Once dieCount reaches maxEnemyCount the next frame finishes the level and unzooms the
		// gun.
		setup.dieCount = 3;
		Engine.Frame(0.1f);
		Assert.True(setup.successDialogue.activeSelf);
		Assert.False(input.enabled || gun.zoomed || setup.joyStick.activeSelf);
	}

	[Fact]
	public void AdsAreAskedAtStartPauseAndEndAndTheSettingsReachTheSdk () {
		// Console output is captured to check ad requests; finally restores the writer even if a
		// step throws.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		GameSetup game;
		try {
			Engine.Reset();
			game = Level1.Load().setup;
			Engine.Frame(0.1f);
			game.btn_Play();
			game.btn_Pause();
			game.btn_Resume();
			game.gameOver = true;
			Engine.Frame(0.1f);
		}
		finally {
			Console.SetOut(console);
		}
		string asked = log.ToString();
		// IndexOf gives -1 for a missing marker, which the ordering check rejects, so all three
		// must appear as start, pause, end.
		int start = asked.IndexOf("at GamePlay1:"), pause = asked.IndexOf("at Pause:"), end = asked.IndexOf("at GamePlay:");
		Assert.True(0 <= start && start < pause && pause < end);
		// A success reply reaches MelrovikAds.settings unchanged; a failure clears it to null.
		game.NetworkCallSuccess("{\"interstitial\":true}");
		Assert.Equal("{\"interstitial\":true}", MelrovikAds.settings);
		game.NetworkCallFailure("timeout");
		Assert.Null(MelrovikAds.settings);
	}
}
