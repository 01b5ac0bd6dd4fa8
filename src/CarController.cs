/*
 * Drives a wheel-collider vehicle from on-screen pedal and gear objects. Each Update first checks
 * that the game is not paused, not over and has started. It then resets power and brake and
 * raycasts from the "hcamera" camera: in the editor it reads the mouse, otherwise it reads every
 * touch. From the object hit it sets apply_gas, apply_brakes and isForwardGear. Those flags become
 * motor torque on the rear wheels (and the front wheels with four-wheel drive) or brake torque on
 * all four, and steering comes from the steer field or from device tilt. Start must run first,
 * because it finds the pedals and camera by name, and isGameStarted enables driving.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	// Vehicle properties, Change this to change the feel of the vehicle.
	[HideInInspector] public Transform[] frontwheels;			// Front Wheels
	[HideInInspector] public Transform[] rearwheels;			// Rear Wheels
	/// <summary>
	/// Indexed through GetCollider: 0 and 1 are steered and get motor torque only with four-wheel
	/// drive, while 2 and 3 get motor torque whenever the brake is off. Each entry must carry a
	/// WheelCollider.
	/// </summary>
	[HideInInspector] public Transform[] wheels;				// All the 4 Wheels
	/// <summary>
	/// The two front disks are yawed each frame to the steer angles of colliders 0 and 1.
	/// </summary>
	[HideInInspector] public Transform[] frdisks;				// Front Disks
	/// <summary>
	/// Four meshes indexed like wheels, each spun about X by its own collider's rpm.
	/// </summary>
	[HideInInspector] public Transform[] tyre;
	[HideInInspector] public Transform[] handle;
	private GameObject car;										// The animated Car Prefab
	public float enginePower = 30.0f;							// Power of the engines (Acceleration) (Torque)
	public float maxSteer = 30.0f;								// Maximum Steering Angle (Degrees)
	public float divider = 30.0f;								// Used to Adjust Visual Steering. Try different values [150 - 300]

	public Vector3 Center_of_Mass;								// Center of Mass of the car. Adjust this to change the balance of the vehilce.
	/// <summary>
	/// Swapped in for Center_of_Mass on braking frames; Update restores Center_of_Mass at the start
	/// of every active frame.
	/// </summary>
	public Vector3 Center_of_Mass_Break;
	/// <summary>
	/// Ends each frame as ±0.6 × enginePower, for example 0.6 × 65 = 39 going forward or −39 in
	/// reverse, or 0 with no gas.
	/// </summary>
	public float power;											// Power applied to the wheels. Calculated by enginePower * [0-1] Gas input.
	/// <summary>
	/// Set to rigidbody.mass × 0.09 on braking frames, so 1000 kg gives 90; any positive value also
	/// cuts the rear motor torque.
	/// </summary>
	public float brake;											// Braking power. Currently a constant value. Adjust this or add sloping curve to adjust braking.
	public float steer;											// Steer Angle. Calculated by maxSteer * [-1-1] Steering input.

	/// <summary>
	/// Flipped by each press on Gearlevel; it picks the sign of power.
	/// </summary>
	public bool isForwardGear = true;
	private string gearstring = "Forward";
	private int keypressed;
	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;
	private Camera hcamera;
	private bool isCollisionEnable = true;


	private bool front = false;
	private bool back = false;
	/// <summary>
	/// These flags persist across frames: a press sets one and clears the other, and a release (or,
	/// on mobile, lifting every finger) clears both.
	/// </summary>
	private bool apply_gas = false;
	private bool apply_brakes = false;


	private bool isPaused;
	private string previousCollider = string.Empty;
	private bool animat = false;
	private CarController carscript;
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle;
	private bool flag = false;
	private Vector2 lastMousePosition;
	public float totalRotation;
	private bool reachedMaxRotation;
	private bool isMouseUp = false;

	private RuntimePlatform platform;
	private RaycastHit hitt;
	public int i;
	public GameObject lights;
	public GameObject light1;
	public GameObject light2;
	RaycastHit hit;
	RaycastHit hit2;
	Ray ray;

	private bool isGameOver = false;
	private WheelHit whit;
	public bool isFourWheelDrive = false;

	/// <summary>
	/// Stays false until isGameStarted(true) is called; Update does nothing before then.
	/// </summary>
	private bool isGameStart = false;
	
	//sounds play
	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;
	public AudioClip crashsound;

	/// <summary>
	/// Looks up the Gas, Break, Gearlevel and Gear_Base objects by name, so they must exist in the
	/// scene. The idle clip loops and starts after a two-second delay.
	/// </summary>
	void Start() {
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		rigidbody.centerOfMass = Center_of_Mass ;
		isForwardGear = true;
		apply_gas = false ;
		apply_brakes = false;
		platform = Application.platform ;
		carscript = (CarController)transform.GetComponent ("CarController");
		flag = false;
		isGameStart = false;
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find("Break");
		gear = GameObject.Find ("Gearlevel");
		gear_base = GameObject.Find ("Gear_Base");
		breakpad.transform.localScale = new Vector3 (7.5f, 7.5f, 7f);
		gas.transform.localScale = new Vector3 (4, 4, 4f);
		// A camera named hcamera must exist, because Update raycasts through it; if several match,
		// the last one wins.
		for (int g = 0; g < Camera.allCameras.Length; g++) {
			if (Camera.allCameras [g].name == "hcamera") {
				hcamera = Camera.allCameras [g];
		
			}
		}

		// These override whatever divider and enginePower were set to in the Inspector.
		divider = 18f;
		enginePower = 65f;

		// A stored 1 turns on four-wheel drive; a missing key reads as 0, which means rear-wheel
		// drive.
		isFourWheelDrive = PlayerPrefs.GetInt ("fourwheeldrive") == 1 ? true : false;

		sound_carIdle = (AudioClip)Resources.Load ("Sounds/Car Idle", typeof(AudioClip));
	
		handleTexture = (Texture2D)Resources.Load ("handle", typeof(Texture2D));

		carIdle_audio = gameObject.AddComponent<AudioSource> ();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.volume = 1f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2f);
	}
			
	/// <summary>
	/// Must be called after Start, because it uses the pedal and gear objects Start found.
	/// </summary>
	public void isGameStarted(bool val){
		isGameStart = val;
		gas.SetActive(val);
		breakpad.SetActive(val);
		gear.SetActive(val);
		gear_base.SetActive(val);
	}

	void Update() {
		// If the game is paused, over or not started, all input is skipped and the wheel torques
		// keep their last values.
		if (!isPaused && !isGameOver && isGameStart) {
			
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			if (Input.touchCount > 0)
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			
			// Control Vehicle Behaviour
			rigidbody.centerOfMass = Center_of_Mass;
			// Puts the pedals back in their rest pose; the gas or brake branch below tilts them
			// again while they are held.
			gas.transform.localRotation = Quaternion.Euler (90, 180, 00);
			breakpad.transform.localRotation = Quaternion.Euler (90, 180, 00);
			power = 0.0f;
			brake = 0.0f;

			//*******************input from touch
			int i = 0;
			Touch touch;
			int nFingers = Input.touchCount;

			//if game is started and no touch input from user, all power should o to zero
			if (nFingers == 0) {
				// On mobile, lifting every finger releases both pedals, even if the touch ended
				// off the pedal.
				if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) {
					power = 0.0f;
					brake = 0.0f;
					apply_brakes = false;
					apply_gas = false;
				}
			} 

			touchDown = false;
			
			// The mouse stands in for a single touch here. Gas stays held while the button is down
			// over it, but brake and gear react only on the frame the button is pressed.
			if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor) {
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) {
					if (Input.GetMouseButton(0)) {
						if (hit.collider.gameObject.name == "Gas") {
							apply_gas = true;
							apply_brakes = false;
						}
					}
					
					if (Input.GetMouseButtonDown(0)) {
							if (hit.collider.gameObject.name == "Break") {
								apply_brakes = true;
								apply_gas = false;
								
							}
							if (hit.collider.gameObject.name == "Gearlevel") {
								if (isForwardGear) {
									hit.collider.gameObject.animation.Play ("GearDownAnimation");
								} else {
									hit.collider.gameObject.animation.Play ("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}
						}
					

					
					if (Input.GetMouseButtonUp (0) && Physics.Raycast (ray, out hit)) {
						
						if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {
							power = 0.0f;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						} 
					}
					
				}
				// Any mouse release clears both flags, whatever the ray hit.
				if (Input.GetMouseButtonUp (0)) {
					apply_brakes = false;
					apply_gas = false;
				}

				// Engine pitch rises 0.01 per frame up to about 1.41 while touchDown is set, and
				// otherwise falls 0.02 per frame toward 1.
				if (touchDown) {
					if (carIdle_audio.pitch <= 1.4f) {
						carIdle_audio.pitch += 0.01f;
					}
				} else if (!touchDown) {
					if (carIdle_audio.pitch > 1f) {
						carIdle_audio.pitch -= 0.02f;
					} else if (carIdle_audio.pitch < 0f) {
						carIdle_audio.pitch = 0f;
					}
				}
			}
			else{
			// Each finger is raycast separately. A Began phase on a pedal or on the gear acts like
			// a mouse press, and an Ended phase on either pedal releases both and turns the lights
			// off.
			for (i = 0; i < nFingers && !isGameOver; i++) {
				
				touch = Input.GetTouch (i);
				ray = hcamera.ScreenPointToRay (touch.position);
				
				if (Physics.Raycast (ray, out hit)) {
					if (touch.phase == TouchPhase.Began) {
							if (hit.collider.gameObject.name == "Gas") {
								apply_gas = true;
								apply_brakes = false;
							}
							if (hit.collider.gameObject.name == "Break") {
								apply_brakes = true;
								apply_gas = false;
								// The brake lights go on with the brake and go off when a finger
								// lifts from either pedal.
								lights.SetActive (true);
							}
							if (hit.collider.gameObject.name == "Gearlevel") {
								if (isForwardGear) {
									hit.collider.gameObject.animation.Play ("GearDownAnimation");
								} else {
									hit.collider.gameObject.animation.Play ("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}
						}
					
					if (touch.phase == TouchPhase.Ended) {
						
						if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {
								lights.SetActive (false);
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
						}
					}
				}
			}

			touchDown = false;
			
			// This second pass sets touchDown if any finger currently rests on Gas, whatever its
			// phase, so gas keeps applying while a finger stays on the pedal.
			for (i = 0; i < nFingers && !isGameOver; i++) {
				
				
				touch = Input.GetTouch (i);
				ray = hcamera.ScreenPointToRay (touch.position);
				
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.gameObject.name == "Gas") {
						touchDown = true;
						break;
					}
				}
			}
			
			// Both branches need the idle clip to be playing, so neither runs during its
			// two-second start delay. While gas is held, pitch climbs from 1.0 to about 1.41 in
			// about 41 frames. With no finger on Gas, pitch falls and gas is released.
			if (carIdle_audio.isPlaying && touchDown) {
				if (carIdle_audio.pitch <= 1.4f) {
					carIdle_audio.pitch += 0.01f;
					apply_gas = true;
					apply_brakes = false;
				}
			} else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1f) {
				carIdle_audio.pitch -= 0.02f;
				power = 0f;
				brake = 0f;
				apply_gas = false;
			}
		 }
			///////// *******************end input from touch***********************

			if (apply_gas) {
				gas.transform.localRotation = Quaternion.Euler (65, 180, 0f);
				if (isForwardGear) {
					power = 0.6f;
				} else {
					power = -0.6f;
				}
			} else if (apply_brakes) {
				breakpad.transform.localRotation = Quaternion.Euler (65, 180, 0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				brake = rigidbody.mass * 0.09f;
			}
			// Turns the ±0.6 factor into torque: 0.6 × 65 = 39 with the enginePower that Start
			// sets.
			power = power * enginePower * 1;
		
			// Visual Wheel and Steering Alignments
			if (PlayerPrefs.GetInt ("steering") == 0) {
				GetCollider (0).steerAngle = steer;
				GetCollider (1).steerAngle = steer;
			} else {
				GetCollider (0).steerAngle = Input.acceleration.x * 20;
				GetCollider (1).steerAngle = Input.acceleration.x * 20;
			}

			// Apply Power and Brakes to WheelColliders
			if (brake > 0) {
				GetCollider (0).brakeTorque = brake;
				GetCollider (1).brakeTorque = brake;
				GetCollider (2).brakeTorque = brake;
				GetCollider (3).brakeTorque = brake;
				GetCollider (2).motorTorque = 0;
				GetCollider (3).motorTorque = 0;
			} else {
				GetCollider (0).brakeTorque = 0;
				GetCollider (1).brakeTorque = 0;
				GetCollider (2).brakeTorque = 0;
				GetCollider (3).brakeTorque = 0;
				GetCollider (2).motorTorque = power;
				GetCollider (3).motorTorque = power;
				if (isFourWheelDrive) {
					GetCollider (0).motorTorque = power;
					GetCollider (1).motorTorque = power;
				}
			}
			
			// Wheel Mesh Synchronizing
			frdisks [0].localRotation = Quaternion.Euler (0, GetCollider (0).steerAngle, 0);
			frdisks [1].localRotation = Quaternion.Euler (0, GetCollider (1).steerAngle, 0);
			tyre [0].Rotate (GetCollider (0).rpm * 6 * Time.deltaTime, 0, 0);
			tyre [1].Rotate (GetCollider (1).rpm * 6 * Time.deltaTime, 0, 0);
			tyre [2].Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
			tyre [3].Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);

			//reset collision enable flag after 0.5 seconds
			if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable) {
				isCollisionEnable = true;
			}
		
		}
	}

	public void stopAllSounds(){
		carIdle_audio.Stop ();
	}

	/// <summary>
	/// Looks the WheelCollider up again on every call; indices 0 to 3 must exist in wheels.
	/// </summary>
	WheelCollider GetCollider(int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}

	/// <summary>
	/// Clears input and clamps all four wheels with brake torque of mass × 0.9, ten times normal
	/// braking. Once unpaused, the next Update overwrites these torques.
	/// </summary>
	void Pause(bool val){
		isPaused = val;
		power =0.0f;brake = 0.0f;
		apply_brakes = false;
		apply_gas = false;
		GetCollider (0).brakeTorque = (rigidbody.mass * 0.9f); 
		GetCollider (1).brakeTorque = (rigidbody.mass * 0.9f) ;
		GetCollider(2).brakeTorque =  (rigidbody.mass * 0.9f);
		GetCollider (3).brakeTorque = (rigidbody.mass * 0.9f);
		GetCollider(2).motorTorque = 0;
		GetCollider (3).motorTorque = 0;
	}

	void SetGameOverWithCrash(bool val){
		isGameOver=val;
	}

	private float timeToCollide;

	private Texture2D handleTexture;
	public GameObject tank;

	private bool touchDown;
	
	/// <summary>
	/// Checks only the first touch; all three helpers return false when there are no touches.
	/// </summary>
	private bool isTouchDown(){
		
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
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
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				return true;
			}
		}
		return false;
	}
}
