/*
 * Runs a level's countdown, pause and ending from the main camera. Update counts timePassed down
 * from maxTime and shows it. On time-out, crash, game over or finish it freezes time with
 * timeScale 0, hides the controls and shows the matching dialogue. The controls affected are
 * chosen by scene name: level2, level3, level4/level5, or any other scene. pauseActive starts
 * true, so nothing can end before btn_Play starts play; other scripts end a run by setting
 * isCrashed, gameOver or isLevelFinish, or by lowering timePassed. The network callbacks pass the
 * server data, or null on failure, to the ad initialiser.
 */
using UnityEngine;
using System.Collections;
using GssAdSdk;

public class GameSetup : GSSNetworkHandlerDelegate {
	#region Variables
	public GameObject timeBar, healthBar, successDialogue, timeUpDialogue, missionStatementDialogue, pauseButton, pauseDialogue, levelDialogue, 
	crashDialogue, gameOverDialogue, brake, gear, race, joyStick, joyStickRight, arrow, jumpButton;
	public TextMesh timeText, enemyShootText, playerHealthText;
	/// <summary>
	/// timePassed is time left, not elapsed: it starts at maxTime and falls, and hurdle hits
	/// elsewhere subtract penalty seconds.
	/// </summary>
	public float maxTime,timePassed;
	bool timeUp;
	public int dieCount, maxEnemyCount;
	public GameObject transport;
	public bool isLevelFinish, isCrashed,gameOver;
	/// <summary>
	/// pauseActive is true whenever play is not live: before btn_Play, while paused and after any
	/// ending. It blocks Escape and keeps each ending from repeating.
	/// </summary>
	public bool pauseActive;
	#endregion
	void Start ()
	{
		Time.timeScale = 1;

		timePassed = maxTime;
		pauseActive = true;
		timeUp = false;
		isCrashed = false;
		gameOver = false;
		missionStatementDialogue.SetActive (true);
		pauseButton.SetActive(false);
		timeBar.SetActive (false);
		// An interstitial is requested under the "GamePlay1" key as the level opens.
		MelrovikAds.getInterestitial ("GamePlay1");
	}
	
	void Update ()
	{
		// Time.deltaTime is 0 while timeScale is 0, so the countdown stops during pause and after
		// an ending.
		timePassed -= Time.deltaTime;

		// With 45.6 s left of 120 this shows 046/120.
		timeText.text = Mathf.Round (timePassed).ToString ("000") + "/" + maxTime.ToString("000");

		// Only these levels show health and enemy counters, with the radar on only while play is
		// live; the level finishes once dieCount reaches maxEnemyCount.
		if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5"){
			if(!pauseActive) {
				healthBar.SetActive (true);
				GameObject.Find ("Player").GetComponent<RadarSystem>().enabled = true;
			}
			else if(pauseActive) {
				healthBar.SetActive (false);
				GameObject.Find ("Player").GetComponent<RadarSystem>().enabled = false;
			}
			if (dieCount >= maxEnemyCount) {
				isLevelFinish = true;
			}
			enemyShootText.text = dieCount.ToString("00") + "/" + maxEnemyCount.ToString("00");
			playerHealthText.text = GameObject.Find ("Player").GetComponent<PlayerHealth>().currentHealth.ToString("000") + "/" + GameObject.Find ("Player").GetComponent<PlayerHealth>().maxHealth.ToString("000");
		
		}

		if(Input.GetKeyDown(KeyCode.Escape) && !pauseActive){
			btn_Pause();
		}
		// && binds tighter than ||, so this reads (time out and not yet timeUp) or isCrashed or
		// gameOver. Because those flags stay set, the inner !pauseActive check is what stops this
		// from running every frame.
		if (timePassed <= 0 && !timeUp||isCrashed || gameOver) {

			if(!pauseActive)
			{

			timeUp = true;
			Time.timeScale = 0;
			timeBar.SetActive (false);
			if(Application.loadedLevelName == "level2"){
				transport.GetComponent<Rotation>().enabled = false;
				arrow.SetActive (false);
				race.SetActive (false);
				gear.SetActive (false);
				brake.SetActive (false);
			}else if(Application.loadedLevelName == "level3") {
			    joyStick.SetActive (false);
				joyStickRight.SetActive (false);
			} else if (Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5") {
				GameObject.Find ("Player").GetComponent<FPSInputController>().enabled = false;
				GameObject.FindWithTag("Player").GetComponent<GunHanddle>().Zoom(false);
			}
			else{
				joyStick.SetActive (false);
				jumpButton.SetActive (false);
			}
			pauseButton.SetActive(false);
			// Dialogue priority is crash, then game over, then time-out; timeUp is set whatever
			// the cause.
			if(isCrashed)
			{
				crashDialogue.SetActive (true);
			}
			else if (gameOver) {
				gameOverDialogue.SetActive(true);
			}
			else if (timePassed <= 0){
				timeUpDialogue.SetActive (true);
			}
			pauseActive = true;
			MelrovikAds.getInterestitial ("GamePlay");
			Debug.Log ("TimeUp");
			}
		}

		// setting pauseActive at once makes the success branch run a single time.
		if (isLevelFinish && !pauseActive) {
			Time.timeScale = 0;
			pauseActive = true;
			if(Application.loadedLevelName == "level2"){
				transport.GetComponent<Rotation>().enabled = false;
				arrow.SetActive (false);
				race.SetActive (false);
				gear.SetActive (false);
				brake.SetActive (false);
			}else if(Application.loadedLevelName == "level3") {
				joyStick.SetActive (false);
				joyStickRight.SetActive (false);
			} else if (Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5") {
				GameObject.Find ("Player").GetComponent<FPSInputController>().enabled = false;
				GameObject.FindWithTag("Player").GetComponent<GunHanddle>().Zoom(false);
			}
			else{
				joyStick.SetActive (false);
				jumpButton.SetActive (false);
			}
			timeBar.SetActive (false);
			pauseButton.SetActive(false);
			successDialogue.SetActive (true);

			MelrovikAds.getInterestitial ("GamePlay");
			// LevelOpen only rises: finishing build index 3 with LevelOpen 2 stores 3.
			if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel){
					PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel);
			}
		}
	}

	#region Buttons
	/// <summary>
	/// Escape also calls this. It freezes and hides the controls like an ending, but shows
	/// pauseDialogue and requests an ad under the "Pause" key.
	/// </summary>
	public void btn_Pause(){

		Time.timeScale = 0;
		pauseActive = true;
		if(Application.loadedLevelName == "level2"){
			transport.GetComponent<Rotation>().enabled = false;
			arrow.SetActive (false);
			race.SetActive (false);
			gear.SetActive (false);
			brake.SetActive (false);
		}else if(Application.loadedLevelName == "level3") {
			joyStick.SetActive (false);
			joyStickRight.SetActive (false);
		} else if (Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5") {
			GameObject.Find ("Player").GetComponent<FPSInputController>().enabled = false;
			GameObject.FindWithTag("Player").GetComponent<GunHanddle>().Zoom(false);
		} else {
			joyStick.SetActive (false);
			jumpButton.SetActive (false);
		}
		timeBar.SetActive (false);
		pauseButton.SetActive(false);
		pauseDialogue.SetActive (true);
		MelrovikAds.getInterestitial ("Pause");
	}
	/// <summary>
	/// Reverses btn_Pause; for level4 and level5 it re-enables player input, but zoom is not turned
	/// back on.
	/// </summary>
	public void btn_Resume(){

		Time.timeScale = 1;
		pauseActive = false;
		if(Application.loadedLevelName == "level2"){
			arrow.SetActive (true);
			transport.GetComponent<Rotation>().enabled = true;
			race.SetActive (true);
			gear.SetActive (true);
			brake.SetActive (true);
		} else if (Application.loadedLevelName == "level3") {
			joyStick.SetActive (true);
			joyStickRight.SetActive (true);
		} else if (Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5") {
			GameObject.Find ("Player").GetComponent<FPSInputController>().enabled = true;
		} else {
			joyStick.SetActive (true);
			jumpButton.SetActive (true);
		}
		timeBar.SetActive (true);
		pauseButton.SetActive(true);
		pauseDialogue.SetActive (false);
	}
	/// <summary>
	/// timePassed is reset here, so time that ran down while the mission statement was shown does
	/// not count.
	/// </summary>
	public void btn_Play(){
		levelDialogue.SetActive (true);
		StartCoroutine (LevelDelay(2f));
		pauseActive = false;
		timePassed = maxTime;
		if(Application.loadedLevelName == "level2"){
			arrow.SetActive (true);
			transport.GetComponent<Rotation>().enabled = true;
			race.SetActive (true);
			gear.SetActive (true);
			brake.SetActive (true);
		} else if (Application.loadedLevelName == "level3") {
			joyStick.SetActive (true);
			joyStickRight.SetActive (true);
		} else if (Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5") {
			GameObject.Find ("Player").GetComponent<FPSInputController>().enabled = true;
		} else {
			joyStick.SetActive (true);
			jumpButton.SetActive (true);
		}
		timeBar.SetActive (true);
		pauseButton.SetActive(true);
		missionStatementDialogue.SetActive(false);
	}


	/// <summary>
	/// WaitForSeconds uses scaled time, so pausing within these 2 seconds holds the banner until
	/// play resumes.
	/// </summary>
	private IEnumerator LevelDelay(float time){
		
		yield return new WaitForSeconds (time);
		
		levelDialogue.SetActive (false);
	}

	/// <summary>
	/// Scene 0 is the menu; btn_next needs the next level to be the next scene in the build order.
	/// </summary>
	public void btn_main(){

		Application.LoadLevel (0);
	}
	
	public void btn_next(){

		Application.LoadLevel (Application.loadedLevel + 1);
	}
	
	public void btn_restart(){

		Application.LoadLevel (Application.loadedLevel);
	}
	#endregion

	/// <summary>
	/// Failure still initialises ads, with null instead of server data.
	/// </summary>
	public override void NetworkCallFailure (string errorMsg)
	{
		MelrovikAds.init(null);
	}

	public override void NetworkCallSuccess (string data)
	{
		MelrovikAds.init(data);
	}
}
