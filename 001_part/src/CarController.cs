/*
 * Drives a wheel-collider vehicle from on-screen pads. Each Update, unless paused, over or not yet
 * started, it raycasts from hcamera at the mouse (in the editors) or at every touch. Hits on the
 * gas, brake, gear, joystick and horn objects set the apply_gas, apply_brakes and isForwardGear
 * flags, which become motor and brake torque on wheels 0–3, and the wheel meshes are then spun
 * from collider rpm. Start must run first: it places the pads along the right screen edge, reads
 * the steering and drive preferences and adds the engine audio sources whose pitch Update ramps.
 * Pause clamps the wheels, and contact callbacks report to the scene's arrow and GameSetup.
 */
using UnityEngine;

public class CarController :MonoBehaviour {

	/// <summary>
	/// Objects carrying the WheelColliders read through GetCollider. Indexes 0 and 1 are steered
	/// and get motor torque only in four-wheel drive, 2 and 3 are driven in every unbraked frame,
	/// and 4 and 5 are read only when isGameHasMoreTires is set.
	/// </summary>
	public Transform[] wheels;
	/// <summary>
	/// Yawed to the front steer angle, or to device tilt when the "steering" preference is
	/// non-zero.
	/// </summary>
	public Transform[] frdisks;
	/// <summary>
	/// tyre[n] is spun from the rpm of wheels[n], so the two arrays must be in the same order.
	/// </summary>
	public Transform[] tyre;
	GameObject car;
	public GameObject popUp;
	/// <summary>
	/// Reapplied at the start of every running frame, so Center_of_Mass_Break only holds for frames
	/// in which the brake flag is set.
	/// </summary>
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	
	/// <summary>
	/// power becomes ±0.6 × enginePower, currentSpeed is rebuilt from wheel 3 every frame and caps
	/// gas against maxSpeed, and deacclerationSpeed is the drag brake put on the rear pair while
	/// gas is off.
	/// </summary>
	public float enginePower,power,brake,steer,currentSpeed,maxSpeed,deacclerationSpeed;
	float yamount;
	public bool isForwardGear,isjoystickup;

	string gearstring = "Forward";

	int keypressed;
	public GameObject GasPad,BreakPad,GearPad,joystick,timeTextMesh,excavatorinsand,sandindumper;
	public Sprite gearForward,gearReverse,joyForward,joyReverse;

	public GameObject excavatorbody;
	public Camera hcamera;
	bool front,back;
	
	public bool apply_gas;
	//if Brakes are Clicked.
	bool apply_brakes;

	bool isPaused;
	bool animat;
	CarController carscript;
	
	Vector3 v3StartRot;
	Vector2 v2Axis;
	float fStartAngle;

	bool flag = false;

	Vector2 lastMousePosition;
	public float totalRotation;

	bool reachedMaxRotation;
	bool isMouseUp;

	RuntimePlatform platform;
	RaycastHit hitt;
public int i;
	RaycastHit hit,hit2;
	bool isCollisionEnable = true;
	Ray ray;
	bool isGameOver;
	WheelHit whit;
	public bool isFourWheelDrive;
	public bool isGameStart;

	/*sounds*/
	public AudioClip sound_carIdle;
	public AudioClip sound_raceUp;
	public AudioClip sound_raceDown;
	public AudioSource carIdle_audio;
	public AudioSource raceUp_audio;
	public AudioClip crashsound;
	
	float timeToCollide;
	private bool EngineStart = true;
	/*sounds end*/
	
	Texture2D handleTexture;
	RaycastHit hitinside;
	
	private bool StartTheCar;
	public bool soundPlay = true;
	public bool soundStopFlag = true;
	
	public AudioClip Carignition;
	string previousCollider = string.Empty;
	public GameObject StartTheCarText;
	public GameObject hornButton;
	public AudioClip hornSound;
	public float Brake;
	bool iscollided;
	private bool status;
	
	private bool isGameFinished;
	public bool isGameHasMoreTires;
	bool touchDown;
	public float forceStrength;
	public float maxSteer = 30f;
	/// <summary>
	/// Overwritten in Start from the "steer" preference.
	/// </summary>
	public float divider = 30f;

	// Use this for initialization
	void  Start () {
		isGameStart = true;
		yamount = 0;
		// Interpolation smooths the rendered body between physics steps.
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		iscollided = false;
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
		isjoystickup = true;
		apply_gas = false;
		apply_brakes = false;
		// The two editors take the mouse branch in Update, and every other platform takes the touch
		// branch.
		platform = Application.platform;
		
		carscript = (CarController)transform.GetComponent("CarController");
		
		flag = false;

		// Each pad keeps its height and depth but is moved so its screen x sits at the Utils.getX
		// offset for 70, 180 or 80 from the right edge; converting back through hcamera keeps it
		// in the same camera plane.
		Vector3 padScreenPos = hcamera.WorldToScreenPoint(GasPad.transform.position);
		padScreenPos.x = Screen.width - Utils.getX(70f);
		Vector3 padWorldPos = hcamera.ScreenToWorldPoint(padScreenPos);
		GasPad.transform.position = padWorldPos;

		padScreenPos = hcamera.WorldToScreenPoint(BreakPad.transform.position);
		padScreenPos.x = Screen.width - Utils.getX(180f);
		padWorldPos = hcamera.ScreenToWorldPoint(padScreenPos);
		BreakPad.transform.position = padWorldPos;

		padScreenPos = hcamera.WorldToScreenPoint(GearPad.transform.position);
		padScreenPos.x = Screen.width - Utils.getX(80f);
		padWorldPos = hcamera.ScreenToWorldPoint(padScreenPos);
		GearPad.transform.position = padWorldPos;
		// With the default of 15 this gives 270 / 15 = 18.
		divider = 270f / PlayerPrefs.GetInt ("steer", 15);
		
		// Four-wheel drive is on only when the stored value is exactly 1; a missing key reads as
		// 0.
		isFourWheelDrive = PlayerPrefs.GetInt ("fourwheeldrive") == 1;

		
		/*Start*/
		sound_carIdle = (AudioClip)Resources.Load ("Sounds/Car Idle", typeof(AudioClip));
		sound_raceUp = (AudioClip)Resources.Load ("Sounds/Car RaceUp", typeof(AudioClip));

		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

		//Audio Component add and initialize
		carIdle_audio = gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 1f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2f);
		
		raceUp_audio = gameObject.AddComponent<AudioSource> ();
		raceUp_audio.clip = sound_raceUp;
		raceUp_audio.playOnAwake = false;
		raceUp_audio.pitch = 0;
		/*End*/
	}
	
	/// <summary>
	/// SoundPlayOneTime and SoundStop set soundPlay and soundStopFlag as a pair, so after either
	/// call the two hold opposite values; SoundStop also halts the idle loop.
	/// </summary>
	public void SoundPlayOneTime(){
		
		soundPlay = false;
		soundStopFlag = true;
	}

	public void SoundStop(){
		carIdle_audio.Stop();
		soundStopFlag = false;
		soundPlay = true;
	}

	/// <summary>
	/// While isGameStart is false, Update skips all input, torque and wheel handling.
	/// </summary>
	public void isGameStarted(bool temp){
		isGameStart = temp;
	}

	/// <summary>
	/// Only the gear pad's sprite is reset; isForwardGear keeps its value.
	/// </summary>
	public void Default()
	{
		GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
	}
	
	void  Update () {
		// When paused, nothing below runs, so the torques written by Pause stay on the colliders.
		if(!isPaused && !isGameOver && isGameStart) {
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			if (Input.touchCount>0) {
				ray = hcamera.ScreenPointToRay (Input.GetTouch (0).position);
			}
			rigidbody.centerOfMass = Center_of_Mass;
			GasPad.transform.localRotation = Quaternion.Euler(0,0,0);
			BreakPad.transform.localRotation = Quaternion.Euler(0,0,0);
			
			// power and brake are rebuilt from zero each frame, while apply_gas and apply_brakes
			// persist across frames until a release or lift clears them.
			power = 0;
			brake = 0;

			int i = 0;
			Touch touch;
			int fingerCount = Input.touchCount;
			if(fingerCount==0) {
				// On Android and iPhone, lifting every finger releases gas and brake even if no
				// Ended phase landed on a pad.
				if (platform == RuntimePlatform.Android  || platform ==RuntimePlatform.IPhonePlayer ) {
					power = 0;
					brake = 0;
					apply_brakes = false;
					apply_gas = false;
				}
			}

			touchDown = false;
			// Gas follows the held button every frame, while brake and gear react only on the
			// press frame, so one click toggles the gear once.
			if(platform == RuntimePlatform.OSXEditor  || platform ==RuntimePlatform.WindowsEditor) {
				
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray, out hit)) {	
					
					if(Input.GetMouseButton(0)) {
						if(hit.collider.gameObject == hornButton && !EngineStart){
							audio.PlayOneShot(hornSound);
						}
						if(hit.collider.gameObject == GasPad) {
							Debug.Log(hit.collider.gameObject.name);
							apply_gas = true;
							apply_brakes = false;
							touchDown = true;
						}
						
					}
					
					if(Input.GetMouseButtonDown(0)) {
						
						if(hit.collider.gameObject == BreakPad) {
							
							Debug.Log(hit.collider.gameObject.name);
							apply_brakes = true;
							apply_gas = false;
						}
						
						
						if(hit.collider.gameObject == GearPad) {
							Debug.Log(hit.collider.gameObject.name);
							
							if(isForwardGear) {
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
							}
							else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
							}
							
							isForwardGear=!isForwardGear;
						}
						
					}
					
					// Releasing over either pad clears both flags; releasing elsewhere leaves them
					// latched.
					if(Input.GetMouseButtonUp(0)  && Physics.Raycast(ray, out hit)) {
						if(hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad) {
							power = 0;
							brake = 0;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}
				// Pitch climbs 0.01 per frame while gas is held, to about 1.41, since it can still
				// step once from 1.4. When gas is released it falls 0.02 per frame while above 1.
				if(touchDown) {
					if(carIdle_audio.pitch <=1.4f) {
						carIdle_audio.pitch += 0.01f;
					}
				}
				else if(!touchDown){
					if(carIdle_audio.pitch >1f)
						carIdle_audio.pitch -= 0.02f;
					else if (carIdle_audio.pitch <0.0f )
						carIdle_audio.pitch = 0.0f;
				}
				
			}
			else {
				// First pass over every touch: Began frames handle presses, and Ended frames over
				// a pad clear gas and brake.
				bool isfound = false;
				for ( i= 0 ; i<fingerCount && !isGameOver ; i++) {
					touch = Input.GetTouch(i);
					
					ray = hcamera.ScreenPointToRay(touch.position);
					
					if(Physics.Raycast(ray, out hit)) {
						
						if(touch.phase==TouchPhase.Began) {
							if(hit.collider.gameObject == hornButton && StartTheCar){
								audio.PlayOneShot(hornSound);
							}
							if(hit.collider.gameObject == GasPad) {
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
							}
							
							if(hit.collider.gameObject == BreakPad) {
								
								apply_brakes = true;
								apply_gas = false;
							}
							
							// Toggles only the joystick sprite and isjoystickup; nothing here
							// turns them into torque.
							if(hit.collider.gameObject == joystick) {
								
								
								if(isjoystickup)
								{
									 hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse; 
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward; 
								}
								isjoystickup=!isjoystickup;
							}
							
							if(hit.collider.gameObject == GearPad) {
								if(isForwardGear) {
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
								}
								else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
								}
								
								isForwardGear=!isForwardGear;
							}
							
						}
						
						if(touch.phase==TouchPhase.Ended) {
							
							if(hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad) {
								
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
							
						}
						
					}
					
				}
				
				// Second pass: touchDown is true if any finger is currently over the gas pad,
				// including one that slid onto it after beginning elsewhere.
				touchDown = false;
				for ( i= 0 ; i<fingerCount && !isGameOver; i++) {
					
					
					touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(touch.position);
					

					if(Physics.Raycast(ray, out hit)) {
						if(hit.collider.gameObject == GasPad) {
							touchDown = true;
							break;
						}
					}
				}
				
				// Once the delayed idle loop is playing, a finger on gas ramps pitch and reasserts
				// apply_gas only while pitch is at most 1.4. With no finger there, gas is dropped
				// only while pitch is at least 1.
				if(carIdle_audio.isPlaying && touchDown ) {
					
					if(carIdle_audio.pitch <=1.4f) {
						
						carIdle_audio.pitch += 0.01f;

						apply_gas = true;
						apply_brakes = false;
					}
				}
				else if(carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >=1f ) {
					
					carIdle_audio.pitch -= 0.02f;
					power = 0;
					brake = 0;
					apply_gas = false;
				}
			}
			/*gas and break*/
			if(apply_gas) {
				GasPad.transform.localRotation = Quaternion.Euler(30,0,0);
				if(currentSpeed <= maxSpeed)
				{
					if(isForwardGear) {
						power = 0.6f;
					}
					else{
						power = -0.6f;
					}
				}
			}
			else if(!apply_gas){
				GetCollider(2).brakeTorque = deacclerationSpeed;
				GetCollider(3).brakeTorque = deacclerationSpeed;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}
			
			if(apply_brakes) {
				BreakPad.transform.localRotation = Quaternion.Euler(30,0,0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				// Brake torque scales with body mass: 1500 kg gives 1500 × 0.05 = 75.
				brake = (rigidbody.mass * 0.05f);
			}
			
			// Example: forward gear with enginePower 500 gives 0.6 × 500 = 300; reverse gives
			// -300.
			power = power*enginePower;
			
			// steer is not computed in this class; it is copied to both front colliders unchanged.
			GetCollider(0).steerAngle = steer ;
			GetCollider(1).steerAngle = steer ;
			
			// Any brake input zeroes the motor torque for this frame.
			if(brake > 0) {
				
				GetCollider(0).brakeTorque = brake ;
				GetCollider(1).brakeTorque = brake ;
				GetCollider(2).brakeTorque = brake ;
				GetCollider(3).brakeTorque = brake ;
				GetCollider(0).motorTorque = 0;
				GetCollider(1).motorTorque = 0;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}
			else {
				// Without brake, the front brakes are released, the rear pair gets drag only while
				// gas is off, and the rear pair is always driven.
				GetCollider(0).brakeTorque = 0 ;
				GetCollider(1).brakeTorque = 0 ;
				GetCollider(2).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
				GetCollider(3).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
				
				GetCollider(2).motorTorque = power ;
				GetCollider(3).motorTorque = power ;
				if(isFourWheelDrive) {
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
			}
			
			if(PlayerPrefs.GetInt("steering") == 0) {
				frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
				frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
			}
			else {
				frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
				frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
			}
			
			// rpm × 6 is degrees per second (360 / 60), so times deltaTime it is the angle the
			// wheel turned this frame.
			tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
			if(isGameHasMoreTires) {
				tyre[4].Rotate(GetCollider(4).rpm * 6 * Time.deltaTime, 0, 0);
				tyre[5].Rotate(GetCollider(5).rpm * 6 * Time.deltaTime, 0, 0);
				
			}
			// With radius 0.5 and rpm 100: 6 × 0.5 × 100 × 60 / 1000 = 18, then rounded to a whole
			// number.
			currentSpeed =  6 * GetCollider(3).radius * GetCollider(3).rpm * 60 / 1000;
			currentSpeed = Mathf.Round(currentSpeed);
			
			// Collision handling is re-enabled once more than 0.5 s of level time has passed since
			// timeToCollide.
			if (Time.timeSinceLevelLoad - timeToCollide > 0.5f  && !isCollisionEnable) {
				isCollisionEnable = true;
			}
		}
	}

	public void stopAllSounds(){
		carIdle_audio.Stop();
	}
	
	/// <summary>
	/// The collider is fetched with GetComponent on every call, so Update repeats the lookup many
	/// times per frame, and wheels[n] must carry a WheelCollider.
	/// </summary>
	WheelCollider GetCollider(int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	public void ApplyBreaks() {
		
		Debug.Log(transform.name + " breaks");
	}
	
	//********PAUSE**********
	public void  Pause(bool val ) {
		isGameFinished = val;
		isPaused = val;
		power = 0;
		brake = 0;
		apply_brakes = false;
		apply_gas = false;
		GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(0).motorTorque = 0;
		GetCollider(1).motorTorque = 0;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
		
	}
	
	/// <summary>
	/// Setting isGameOver stops all Update handling and ends both touch loops early.
	/// </summary>
	void  SetGameOverWithCrash(bool val) {
		isGameOver = val;
	}
	
	/// <summary>
	/// A "destination" trigger advances the counter on the LookAtTarget at "ArmyJeep/Arrow" and
	/// destroys the checkpoint.
	/// </summary>
	void OnTriggerEnter (Collider colInfo){
		if (colInfo.gameObject.tag == "destination") {
			GameObject.Find("ArmyJeep/Arrow").GetComponent<LookAtTarget>().count++;
			Destroy(colInfo.gameObject);
			Debug.Log("increased");
		}
		
		
	}
	///Checks for Hurdle.
	void OnCollisionEnter (Collision colInfo){
			
		// A hurdle takes 5 from the GameSetup timer on "MainCamera" and plays the popUp's
		// "timeReduced" animation.
		if(colInfo.gameObject.tag == "hurdle"){
			GameObject.Find("MainCamera").GetComponent<GameSetup>().timePassed -= 5;
			popUp.animation.Play("timeReduced");
		}
	}
	void OnCollisionStay (Collision  collision){
		
	}
	/// <summary>
	/// These three helpers read only touch 0 and return false when there is no touch.
	/// </summary>
	private bool isTouchDown(){
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase==TouchPhase.Began){
				return true;
			}
		}
		return false;
	}
	
	private bool isTouchMoved(){
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				return true;
			}
		}
		return false;
		
	}
	private bool isTouchEnded(){
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				return true;
			}
		}
		return false;
	}
}
