using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using VacuumShaders.CurvedWorld;

public class MovementController : MonoBehaviour {

	#region Script instantiaions

	public static MovementController instance;

	#endregion

	#region Gameobject and transform references

	public GameObject bike_Rotate;

	public Transform pc6_forWheelie;


	[HideInInspector]public float count;
	[HideInInspector]public bool check_Once;

	public float count1;
	public GameObject playermain_body;
	Animation playermain_anim;

	public GameObject character;			//Player object : transform base of the game. at start of game, character is active
	public GameObject dummy;					//Dummy object : a promp object, at start of game, dummy is disactive
	public GameObject bike;					//Bike object
	public GameObject bike_Chain; 
	public GameObject motorCycle_Bike;
	public GameObject smokeParticle;


	private Vector3 hitForce;
	public GameObject scoreEffect;

	float normalBrakePower;
	float brakeStartPoint;

	[HideInInspector]public Rigidbody playerRig;						//Basic Rigibody of the bike/player

	float screenWidth;

	int gameOver;											//Integer varibale to identify wheather the game has Happened. set at the game death

	Quaternion targetRotaion;								//To be used while determining the new rotation of the player whenever bike hits a slope

	bool triggerFlag;
	#endregion	

	#region Individual variable objects
	int heightFlag;												//Integer variable to determine if bike has exceeded the heightSet.
	public int topSpeed = 200;									//Integer variable to set the top speed of the player/bike
	public float accelleration = 50f;							//A float variable to set the accelleration of the player/bike
	public float brakePower = 50f;
	float angle;												//A float variable to get absolute Angle of the player/bike
	float degrees;                                              //Degrees of the above angle variable
	Vector3 moveDirection = Vector3.zero;                       //a vector3 for the above 
	[HideInInspector]public bool isGrounded;									//Boolean to determine if the bike/player is grounded.
	[HideInInspector]public bool isLevelComplete;

	[HideInInspector]public bool isDead;

	bool reverseEnabled;
	string trigger = "empty";									// A string for rotation value. IMP: can be later used to implement animations easily

	bool charHit;
	[HideInInspector]public float airTime;												//This is a float gets the air time. how much the bile has been off the ground
	[HideInInspector]public float distanceCovered;
	[HideInInspector]public bool pointsGiven;											//To allow the points for wheelies to get stacked
	// To break the points from accumulating
	bool bonusShown;
	int airTimePoints;


	public Animator bikeAnimator;															// An animator object to help caryy out the ending animations.

	public GameObject namePosPlane;

	public Transform GrayScaleCamera;


	[SerializeField] GameObject[] landParticlePrefab;

	GameObject cam; 


	bool bloomLerpFlag;                                                                   //Had to put up this here to enable the lerp effect of the BLOOM 
	[HideInInspector]public bool addForceFlag;															//A separate flag created to apply the force for the player's view on bike's death
	Animation anim;
	Animation anim2;						//To access the animation controller attached to the "Animations" object in the Boss character.

	bool worriedFlag;																	//this flag has been defined based on the end of the animation of the player and the Boss.
	bool timerStart;																	//To start the timer when the player reaches Boss Stage of the game
	float timer;																		//the Timer object to be instantiated
	bool rotateFlag;																	//A flag to disable the rotations at the end of the game

	Camera cameraComp;																	//Camera object to control the player/bike's environment
	Transform boss;																	//An object of Transform to handle the position of Boss at initialization.

	int oldMask;																		//An integer variable to store the mask values for the environment so that the environment is not visible when unimportant 
	//gameobjects are instatiated in the gameplay.
	LayerMask BossFocusAnimLayerMask;													// Layer masks to control the unimportant parts of the environment based on the mask value.
	bool bossTurnFlag; 																	//A flag to control the boss's turn animation

	bool playerBoostJump;																//A flag to control the player's boost jump animation

	Rigidbody motorCycleRig;															//To Control the Rigid-body of the motorBike

	bool motorCycleFallingFlag;
	bool prop3Flag;

	BikeRefHolder selectedPlayerRef;													//to get the reference of the player that was just selected by the player before
	public GameObject character_Mesh;
	public GameObject motorCycle_frontWheel;
	public GameObject motorCycle_rearWheel;

	#endregion

	#region jump reference variables

	public Transform startPoint;   														//A transform object to keep Initial position of player transform

	public static bool isInPlayScene;

	bool levelFinishEffectFlag;                                                         //A flag to adjust the level-end effect of the character

	[HideInInspector]public bool startEngineFlag;														//A flag to start the engine
	float initialX;
	bool boosting;																		//A flag to control the boost of the player
	float groundY;
	int isTouched;
	int braking;
	int objectCount;

	bool recorded;

	#endregion

	//=====SETTING INITIAL REFERENCES VALUES AND INITIALIZATON OF MAIN CAMERA FLAGS FOR THE GAMEPLAY OBJETS=====
	void Awake () {

		instance = this;
		Application.targetFrameRate = 60;							//Setting Target frames be 60 for the Application
		Time.timeScale = 1f;                                        //Setting the TimeScale of the Gameplay to be normal.
		// -1 lets the bike ease toward the ground normal before its first landing.
		heightFlag = -1;
		gameOver = 0;												//GameOver flag is by default kept 0.
		Physics.gravity = new Vector3 (0, -9.8f, 0);
		bloomLerpFlag = false;
		addForceFlag = false;
		worriedFlag = false;
		isInPlayScene = false;
		levelFinishEffectFlag = false;
	}

	void Start(){
		check_Once = false;
		cam = CamController.instance.cam;     //Storing the reference of main camera object in Cam variable.
		playerRig = transform.GetComponent<Rigidbody>();			//Obtaining Rigidbody from the bike object. Gameobject where the MovementController script is attched
		targetRotaion = Quaternion.identity;						//By default . We put the targetRotation to identity as start of the game
		// Integer division: topSpeed 200 gives 50.
		brakeStartPoint = topSpeed / 4;
		normalBrakePower = brakePower;								// this is not used
		reverseEnabled = true;
		charHit = false;
		initialX = transform.position.x;
		pointsGiven = false;
		isLevelComplete = false;
		isDead = false;
		boosting = false;
		playerBoostJump = false;
		prop3Flag = false;

		if (FirstScreenManager.restartFlag) {
			startEngineFlag = true;
		}
		if (GameplayOn.gameStarted) {
			startPoint.transform.position = SceneViewManager.instance.bikeStartPoint.position;
		} 
		if (SceneViewManager.instance.spinnerStartFlag) {
			SceneViewManager.instance.spinnerStartFlag = false;
		}

		cameraComp = cam.GetComponent <Camera>();

		if (GameManager.instance.isBossLevel == true) {
			boss =  GameObject.FindGameObjectWithTag ("LattuBoss").gameObject.transform;
		}

		playerRig.velocity = Vector3.zero;
		timerStart = true;
		transform.position = AllEssentialReferences.instance.startPoint.position; //Setting the player position to be at the Global/local startPoint position.

		rotateFlag = false;				//initially keeping the rotate flag to be false. 

		if (GrayScaleCamera != null && GameManager.instance.isBossLevel == true) {                       //for the Bosslevel only if GrayScaleCamera object is non-null, it will be switched off.
			GrayScaleCamera.gameObject.SetActive (false);
			oldMask = cameraComp.cullingMask;
			// Only layers 0 and 2 to 7 plus TransparentFX stay visible during the boss focus shot.
			// oldMask keeps the normal mask for restoring.
			BossFocusAnimLayerMask = (1 << 0) | (1 << 2) | (1 << 3) | (1 << 4) | (1 << 5) | (1 << 6) | (1 << 7) | (1 << LayerMask.NameToLayer("TransparentFX"));   //the layer masks that have to be on globally for the level
		}

		selectedPlayerRef = SelectedPlayerInitializer.instance.player.GetComponent<BikeRefHolder>();

		bossTurnFlag = false;
		
        bike_Rotate = selectedPlayerRef.BikeRotate;
		playermain_body = selectedPlayerRef.PlayerMainBody;
		character_Mesh = selectedPlayerRef.character_Mesh;
		character_Mesh.GetComponent <SkinnedMeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		dummy = selectedPlayerRef.Dummy;
		dummy.SetActive(false);
		bike_Chain = selectedPlayerRef.bike_Chain;
		motorCycle_Bike = selectedPlayerRef.motorCycleRef;
		motorCycle_frontWheel = selectedPlayerRef.motorCycle_frontWheel;
		motorCycle_rearWheel = selectedPlayerRef.motorCycle_rearWheel;
		motorCycle_Bike.GetComponent <MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		motorCycle_frontWheel.GetComponent <MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		motorCycle_rearWheel.GetComponent <MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		motorCycleFallingFlag = false;
		StartCoroutine (getMainBodyAnimRef());
		// The engine starts after 0.5 s unless a restart already set it.
		StartCoroutine(StartEngineWaitCoroutine(0.5f));
	}

	IEnumerator getMainBodyAnimRef() {

		// The reference is taken 0.2 s after start, once the chosen player's body exists. Finish
		// clips are made to play once at 4.5x.
		yield return new WaitForSeconds (0.2f);
		if (playermain_body.GetComponent<Animation> () != null) {
			playermain_anim = playermain_body.GetComponent<Animation>();
			foreach (AnimationState a in playermain_anim) { 
				if (a.clip.name.Contains ("End")) {
					a.wrapMode = WrapMode.Once;
					a.speed = 4.5f;
				}
			}
		}
	}

	void Update () {
		if(GlobalValues.gameStarted == true && namePosPlane.gameObject.activeSelf == false){
			namePosPlane.SetActive(true);
		}
		if(GlobalValues.gameStarted == false && namePosPlane.gameObject.activeSelf == true){
			namePosPlane.SetActive(false);
		}

		if(isLevelComplete == true)
		{
			namePosPlane.SetActive(false);
		}

		if (addForceFlag == true) {
			// After death this adds a steady downward pull of 500 on top of gravity, so the body
			// drops fast.
			playerRig.AddForce(0, -500, 0, ForceMode.Acceleration);                 //applying the Force for the player/bike after hitting the different obstacles of the gameplay.
		}

		// Space starts the end turn toward 270 degrees yaw. It keeps easing every frame once set.
		if (Input.GetKeyDown (KeyCode.Space)) {                          //Starts the end rotation of the player
			rotateFlag = true;
		}

		if (rotateFlag == true) {
			gameObject.transform.rotation = Quaternion.Lerp (gameObject.transform.rotation, Quaternion.Euler (0f, 270f, 0f), 3f * Time.deltaTime);             //Rotating the player object in the opposite direction for the end animation
		}
		// These static hit flags are shared with the collision classes. killCharacter clears
		// CharacterCollision's flag and charHit here.
		if (WheelCollision.isWheelHit || LattuCollision.isLattuHit) {   //only if the wheel Collider or Lattu collider class receives collision, the isWheelHit or isLattuHit is true otherwise it is false by default.
			charHit = true;
		}

		if (charHit == true) {  // when the Charachter's flag is also true
			getHitForce ();
			killCharacter ();
		}

		if (GlobalValues.gameStarted == true) {                                                                                                  
			distanceCovered = transform.position.z - startPoint.position.z;									// for determining the distance traveled
			if (isLevelComplete == false && isDead == false) {
				LevelBarScript.instance.sliderUpdate ((int)distanceCovered);
				// The finish runs once, because isLevelComplete gates this block from then on.
				if (distanceCovered > GameManager.instance.levelDistance) {                                                    // only when the player has reached the normal finish level distance Or DESTINATION
					isLevelComplete = true;                                                            // then there is a Level complete flag
					bike_Chain.SetActive (false);
					smokeParticle.SetActive (false);
					namePosPlane.SetActive(false);
					GameManager.instance.LevelComplete ();
					UIManager.instance.pauseButton.SetActive(false);
				}
			}
		}




		if (gameOver == 0) {
			// Inside ±13.5 the touchpad steers. Past either edge the bike is snapped to ±13 and
			// its side speed is pulled halfway toward 5 units/s back inward, which keeps it on the
			// road.
			if (transform.position.x < 13.5 && transform.position.x > -13.5) {
				if (isLevelComplete == false && isDead == false) {
					MovePlayerHorizontal ();
				}

			} else if (transform.position.x < -13.5f) {
				transform.position = new Vector3 (-13,
					transform.position.y,
					transform.position.z);
				playerRig.velocity = Vector3.Lerp (playerRig.velocity,
					new Vector3 (5,
						playerRig.velocity.y,
						playerRig.velocity.z),
					(0.5f));

			} else if (transform.position.x > 13.5f) {

				transform.position = new Vector3 (13,
					transform.position.y,
					transform.position.z);
				playerRig.velocity = Vector3.Lerp (playerRig.velocity,
					new Vector3 (-5,
						playerRig.velocity.y,
						playerRig.velocity.z),
					(0.5f));
			

			}

		}

		// Disabling this component stops Update and FixedUpdate, so the bike coasts at 10 forward
		// with no more control.
		if (EnergyLevel.energyTimeOut == true) {
			playerRig.velocity =  new Vector3(0f,0f,10f);
			transform.gameObject.GetComponent<MovementController> ().enabled = false;
		}
	}

	void FixedUpdate() {
		manageRigidBody();
	}

	void MovePlayerHorizontal() {
			if (isLevelComplete == false && isDead == false) {
				// At 60 fps Time.deltaTime * 60 is about 1, so the side speed effectively snaps to
				// the touchpad value, limited to ±75.
				playerRig.velocity = Vector3.Lerp (playerRig.velocity,														// Controlling the player/bike's rigidbody by manipulating the x position of its velocity vector.
                                   new Vector3 (Mathf.Clamp (AllEssentialReferences.instance.touchpad.HorizontalValue, -75f, 75f),
                                        playerRig.velocity.y,
                                        playerRig.velocity.z),
                                   (Time.deltaTime * 60f));
				}

	}
	// Rigidbody controller function
	void manageRigidBody() {
		isTouched = 1;

		// gameOver only becomes 1 in killCharacter, and after that the ground and air handling
		// stop.
		if (gameOver == 0) {														// Initially when the game starts since the player is not Dead during the game is on.
			if (transform.position.y > groundY) {
				// Gravity is global, so this stretches every falling body, not just the bike. It
				// grows with height above the last landing, e.g. 100 units up gives -9.8 - 100 *
				// 0.05 = -14.8, which pulls long jumps down faster.
				Physics.gravity = new Vector3 (0, -9.8f - (transform.position.y
				                        - groundY) * 0.05f, 0);
				bloomLerpFlag = false;
			}
			
			if (isGrounded) {                                                       //if the bike/player is on the Ground and not in air
				airTime = 0f;
				UIManager.instance.showAirTime(false);
				if (playerRig.velocity.z < topSpeed) {                             //if the speed is lesser than the topSpeed
					if (playerRig != null && triggerFlag == false) {				//For controlling the player's velocity and maintaining a constant speed at topSpeed
						StartCoroutine(moveForward ());
					}
				}

			} else {  
						// jump code when the player is in the Air
				if (playerRig.velocity.y > -100) {									//Controlling the rigidbody velocity in the air
					// In the air, vertical speed eases toward -50 while it is still above -100, so
					// a jump never floats.
					playerRig.velocity = Vector3.Lerp (playerRig.velocity,
						new Vector3 (playerRig.velocity.x,
							-50,
							playerRig.velocity.z),
						((2) * Time.deltaTime));
				}

				// In the air, forward speed above half of topSpeed eases toward -20. This bleeds
				// off boost speed before landing.
				if (playerRig.velocity.z > topSpeed / 2) {                         //Maintianing the speed when the player is in the air (jump sequence)
					playerRig.velocity = Vector3.Lerp (playerRig.velocity,
						new Vector3 (playerRig.velocity.x,
							playerRig.velocity.y,
							-20),
						((4) * Time.deltaTime));
				}

				airTime += Time.deltaTime;
				airTimePoints = 0;
				// The air time display only turns on after half a second off the ground, so small
				// bumps don't flash it.
				if (airTime > 0.5f) {                                               //if the airTime is greater than 0.5
				UIManager.instance.showAirTime(true);
				}
			}
		}

		// heightFlag climbs 0 -> 1 -> 2 -> 3 as the bike passes 80, 400 and 500 units high, and
		// jumps to 10 above 700. It drops back to 0 on any collision.
		if (heightFlag == 0) {
			if (transform.position.y > 80) {
				heightFlag = 1;
			}
		}
		if (heightFlag == 1) {
			if (transform.position.y > 400) {
				heightFlag = 2;
			}
		}
		if (heightFlag == 2) {
			if (transform.position.y > 500) {                                                       // checking heighflag to achieve possibility of achieving more than 400 Z position.
				heightFlag = 3;
			}
		}

		if (heightFlag < 10) {
			if (transform.position.y > 700) {
				heightFlag = 10;
			}
		}
		
		// The bike only turns toward the surface normal while heightFlag is below 1. That is
		// before the first climb past 80 (it starts at -1) or after a landing, so high jumps keep
		// the stunt rotation.
		if (heightFlag < 1) {
			transform.rotation = Quaternion.Lerp (transform.rotation,
                                targetRotaion,
                                Time.smoothDeltaTime * 10);													// Updating Rotation to Target Rotation.
		}
		
		// Atan of y/x gives the slope of the velocity in the x-y plane, between -90 and 90
		// degrees.
		angle = Mathf.Atan (playerRig.velocity.y / playerRig.velocity.x );									// a calculation to calculate the angle of the bike/player with ground in RADIAN
		// 57.2957795 is 180/pi, turning radians into degrees.
		degrees = angle * 57.2957795f;                                                                       // a calculation to calculate the same angle of the player/bike with ground in DEGREE
		// This maps negative angles into 0..360, e.g. -30 becomes 330.
		if (degrees < 0)                                                                                    // if the angle is negative, correct it to sense
			degrees += 360;                                                                                 // so it is equal to angle + 360 degrees.
	}

	public void moveonTouch()
	{
	}

	IEnumerator StartEngineWaitCoroutine (float delay)
	{
		yield return new WaitForSeconds (delay);
		startEngineFlag = true;
	}

	/// <summary>
	/// This is started on every physics step while grounded and under topSpeed, so several copies
	/// overlap. The 0.1 s wait means each one acts on the speed it sees when it resumes.
	/// </summary>
	IEnumerator moveForward() {
		float curSpeed = accelleration * 1f;
		yield return new WaitForSeconds (0.1f);
		// Nothing is added until startEngineFlag is set, either by the 0.5 s start delay or at
		// once on a restart.
		if (playerRig != null && startEngineFlag == true) {
			// The push runs in speed bands; with topSpeed 200 and integer division: under 50 it is
			// accelleration*4, 50 to 66 it is *3, 66 to 100 it is *2, above 111 it is *1, and 100
			// to 111 gets no push.
			if (playerRig.velocity.z < (topSpeed / 4)) {									// This code segment is used to art as multiple constant speeds for wheelies and jumps..
					playerRig.AddForce(Vector3.forward * curSpeed * 4f, ForceMode.Acceleration);             // this is more magic code to play around with the forces..
			} else {
				if (playerRig.velocity.z > (topSpeed / 4)) {
					if (playerRig.velocity.z < (topSpeed / 3)) {
						playerRig.AddForce(Vector3.forward * curSpeed * 3f, ForceMode.Acceleration);          //this is more magic code to play around with the forces..
						yield break;
					}
				}
				if (playerRig.velocity.z > (topSpeed / 3)) {
					if (playerRig.velocity.z < (topSpeed / 2)) {
						playerRig.AddForce(Vector3.forward * curSpeed * 2f, ForceMode.Acceleration);          // this is more magic code to play around with the forces..
						yield break;
					}
				}
				if (playerRig.velocity.z > (topSpeed / 1.8f)) {
					playerRig.AddForce(Vector3.forward * curSpeed, ForceMode.Acceleration);
				}
			}
		}
	
	}

	void LaunchLandParticle() {
		int randomParticle = Random.Range (0, landParticlePrefab.Length);
		GameObject tempParticle = Instantiate(landParticlePrefab[randomParticle], transform.position, Quaternion.identity);
		SoundManager.PlaySfx ("dolphin_splash");
		tempParticle.transform.position = new Vector3 (tempParticle.transform.position.x, tempParticle.transform.position.y, tempParticle.transform.position.z);
		tempParticle.transform.SetParent (bike.transform);
		Destroy(tempParticle, 0.85f);
	}

	void OnCollisionEnter(Collision collision) {

		if (collision.gameObject.tag == "ground") {
			if (playerBoostJump) {
				playerBoostJump = false;
				LaunchLandParticle ();
			}

			groundY = transform.position.y;
			
			// Landings at 10 units/s or slower give no points and leave isGrounded unchanged.
			if (playerRig.velocity.z > 10) {
				pointsGiven = true;
				// Points come from the air time still held from the jump, e.g. 1.2 s gives 120.
				// isGrounded is set after this, and the next grounded physics step clears airTime.
				airTimePoints = (int)(airTime * 100f);
				if (airTimePoints > 0) {
					bonusShown = true;
					StartCoroutine(dropEffect());
				}
				isGrounded = true;
				
			}
		}
		// The boosting flag stops a second boost for 0.5 s, so repeated contacts with one pad
		// launch only once.
		if (collision.gameObject.tag == "boost" && boosting == false) {           //if the player collides with the boost then an isBoosted Velocity is applied.
			boosting = true;
			GameStatistics.Jump_X_times++;
			SoundManager.PlaySfx ("Jump");
			playerRig.velocity = new Vector3(playerRig.velocity.x, 180f, 180f);
			playerBoostJump = true;
			// check_Once allows one stunt spin per airborne phase. Any collision exit clears it.
			if (check_Once == false) {
				count++;
				int groundRotationStyle;
				if (LevelManager.instance.CurrentLevel == 3)
				{
					// The integer Random.Range excludes its max, so level 3 always gets style 1.
					// Other levels get 1 to 5.
					groundRotationStyle = Random.Range(1, 2);
				}
				else
				{
					groundRotationStyle = Random.Range(1, 6);
				}

				if (groundRotationStyle == 1) {
					iTween.RotateBy (bike_Rotate.transform.gameObject, iTween.Hash ("y", 1, "easeType", iTween.EaseType.linear, "time", 0.9f, "delay", 0.2f));
					check_Once = true;
				}
				if (groundRotationStyle == 2)
				{
					iTween.RotateBy (bike_Rotate.transform.gameObject, iTween.Hash ("y", -1, "easeType", iTween.EaseType.linear, "time", 0.9f, "delay", 0.2f));
					check_Once = true;
				} 
				if (groundRotationStyle == 3)
				{
					iTween.RotateBy (bike_Rotate.transform.gameObject, iTween.Hash ("z", -1f, "easeType", iTween.EaseType.linear, "time", 1.25f, "delay", 0.02f));
					check_Once = true;
				} 
				if (groundRotationStyle == 4)
				{
					iTween.RotateBy (bike_Rotate.transform.gameObject, iTween.Hash ("x", 1f, "easeType", iTween.EaseType.linear, "time", 1.55f, "delay", 0.02f));
					check_Once = true;
				} 
				if (groundRotationStyle == 5)
				{
					iTween.RotateBy (bike_Rotate.transform.gameObject, iTween.Hash ("x", -1f, "easeType", iTween.EaseType.linear, "time", 1.55f, "delay", 0.02f));
					check_Once = true;
				} 
			}

			StartCoroutine (resetBoostFlag ());
			
		}

		if (collision.gameObject.tag == "slowboost") {
			bloomLerpFlag = true;
			MatColorChangeScript.jumpFlag = true;
			playerRig.velocity = new Vector3 (playerRig.velocity.x, playerRig.velocity.y, 120);
		}
		
		// The first contact's normal becomes the target tilt that manageRigidBody eases toward.
		ContactPoint contact = collision.contacts [0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact.normal);
		
		targetRotaion = rotation;
		// target rotation to rotate the bike when hit with ground or boost
		
		if (heightFlag != 0) {
			heightFlag = 0;
		}	
	}

	IEnumerator resetBoostFlag() {
		yield return new WaitForSeconds (0.5f);
		boosting = false;
	}

	IEnumerator dropEffect() {
		bikeAnimator.CrossFade ("dropEffectBike", 1f);
		yield return new WaitForSeconds (1f);
		bikeAnimator.CrossFade ("stillBike", 1f);
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.7f);
	}
	
	
	void OnCollisionStay(Collision collision) {

		// while colliding
		if (collision.gameObject.tag == "ground") {                 //When the collision keeps
			isGrounded = true;
		}
		
		ContactPoint contact = collision.contacts [0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact.normal);
		
		targetRotaion = rotation;
		
	}
	
	void OnCollisionExit(Collision collision) {
		check_Once = false;
		
		if (collision.gameObject.tag == "ground") {
			isGrounded = false;
		}
		
	}

	IEnumerator UpdateScoreCoroutine (float delayTime) {
		yield return new WaitForSeconds (delayTime);
		UIManager.instance.UpdateScoreText ();
	}
	
	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "prop") {
			// The loop stops at the first child that already has a Rigidbody. Children after it
			// keep no physics.
			objectCount = other.transform.childCount;
			for (int i = 0; i < other.transform.childCount; i++) {	
				if(other.transform.GetChild(i).GetComponent<Rigidbody>() != null || other.gameObject.tag == "propTrigger" || other.gameObject.tag == "dropTrigger")
				{
					break;
				}
				// A light body (0.2 mass) with continuous detection lets the bike knock the piece
				// aside without passing through it. removeObject pushes it on after 0.4 s and
				// removes the body a second later.
				other.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
				Rigidbody tempRig = other.transform.GetChild(i).GetComponent<Rigidbody>();		// For Moving object out of the way as the ramp collides with it
				tempRig.mass = 0.2f;
				tempRig.collisionDetectionMode = CollisionDetectionMode.Continuous;
				StartCoroutine(removeObject(null, tempRig));
			}
			// The whole prop is destroyed 1.5 s after contact whether or not its children were
			// given bodies.
			Destroy(other.gameObject, 1.5f);
		}
		if (other.gameObject.tag == "prop2") {
			objectCount = other.transform.childCount;
			for (int i = 0; i < other.transform.childCount; i++) {  
				if(other.transform.GetChild(i).GetComponent<Rigidbody>() != null || other.gameObject.tag == "propTrigger")
				{
					break;
				}
				other.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
				Rigidbody tempRig = other.transform.GetChild(i).GetComponent<Rigidbody>();     // For Moving object out of the way as the wheel collides with it
				tempRig.collisionDetectionMode = CollisionDetectionMode.Continuous;
				tempRig.mass = 0.1f;
				StartCoroutine(removeObject(null, tempRig));
			}
			Destroy(other.gameObject, 1.5f);
		}

		if (other.gameObject.tag == "prop3" && !prop3Flag)   //For the prop3 tag
		{
			// prop3Flag blocks a second prop3 hit for 0.05 s.
			prop3Flag = true;
			if (other.gameObject.GetComponent<Rigidbody>()==null) {
				Rigidbody tempRig = other.gameObject.AddComponent<Rigidbody> ();            //To avoid collisions
				tempRig.AddForce (new Vector3 (Random.Range (-20f, 20f), 2, Random.Range (70f, 100f)), ForceMode.Impulse);
				// Turning the trigger into a solid collider lets the launched prop hit the world.
				other.GetComponent<BoxCollider> ().isTrigger = false;
            }
			StartCoroutine(ResetProp3Flag(0.05f));
		}

		if (other.gameObject.tag == "propTrigger") {                                // another time possible collisions we try to avoid.
			Transform parentTransform = other.transform.parent;
			// Only children placed before the first propTrigger sibling get pushed. Each needs a
			// Rigidbody already. The integer Random.Range(-2, 2) gives -2..1.
			for (int i = 0; i < parentTransform.childCount; i++) {  
				if(parentTransform.GetChild(i).gameObject.tag == "propTrigger")
				{
					break;
				}
				parentTransform.GetChild (i).GetComponent<Rigidbody> ().AddForce (new Vector3 (((0.5f) * Random.Range (-2, 2)),
					0.5f,
					8f)* 10, ForceMode.Impulse);
			}
		}
		
		if (other.gameObject.tag == "fallingDead") {
			// If the parent already has a body it is falling, so this avoids adding a second one.
			// The 10000 mass makes it hard for the bike to shove it, and the body is removed after
			// 3 s.
			if (other.transform.parent.gameObject.GetComponent<Rigidbody>() != null) {
				return;
			}
			Rigidbody rig = other.transform.parent.gameObject.AddComponent<Rigidbody>();
			rig.mass = 10000;
			Destroy(rig, 3);
		}
		
		// triggerFlag is shared by falls, fellDown, the boss camera run and moveForward. While it
		// is set the bike gets no forward push and no other of these triggers fires.
		if (other.gameObject.tag == "fellDown" && triggerFlag == false) {   //used when the player falls down
			triggerFlag = true;
			GameManager.instance.GameOver ();
		}
		
		if (other.gameObject.tag == "leftBoost") {            //Was used to create the possibility of changing the lanes without using controls.
			playerRig.velocity = new Vector3(20f, playerRig.velocity.y, playerRig.velocity.z - 1);
		}
		
		if (other.gameObject.tag == "rightBoost") {           //Was used to create the possibility of changing the lanes without using controls.
			playerRig.velocity = new Vector3(-20f, playerRig.velocity.y, playerRig.velocity.z - 1);
		}

		// Boss level only: the mask, grayscale and vignette set here are undone at the end of
		// ReverseCameraWaitLerp, which also clears triggerFlag.
		if (other.tag == "CamTransition" && triggerFlag == false) {     //to detect the camera transition for the boss level.
			triggerFlag = true;

			cameraComp.cullingMask = BossFocusAnimLayerMask.value;                                                              //turning all the other masks apart from Boss animted ones to be off.
			cam.GetComponent <Grayscale>().enabled = true;
			cam.GetComponent <VignetteAndChromaticAberration>().enabled = true;
			GrayScaleCamera.gameObject.SetActive (true);
			StartCoroutine (LerpPlayerVelocity ());																													// to simulate the impact of the player with Boss
			CamController.instance.csf.enabled = false;
			StartCoroutine (CameraWaitLerp ());
			// The trigger is hidden so the sequence can't restart.
			other.gameObject.SetActive (false);
		}
	}

	IEnumerator LerpPlayerVelocity() {
		float startTime = Time.time;          
		float endTime = 3f;
		Vector3 toPos = new Vector3(playerRig.velocity.x, playerRig.velocity.y, 10f);
		while (Time.time < startTime + endTime) {
			// For 3 s forward speed eases toward 10, which slows the bike into the boss.
			playerRig.velocity = Vector3.Lerp (playerRig.velocity, toPos, (5f) * Time.deltaTime);         //lerping the playerRig to simulate an impact to the boss collider
			yield return null;
			// bossTurnFlag makes the boss turn start once only.
			if (Time.time > startTime + 1.5f && bossTurnFlag == false) {         //checking flag if the Boss has turned the cycle 90 degrees after the collision 
				bossTurnFlag = true;
				StartCoroutine (BossTurnAnim ());  //Just to start the particle system emitting and coins going to appear
			}
		}
	}

	IEnumerator BossTurnAnim() {
		float startTime = Time.time;         
		float endTime = 5f;
		Quaternion toRot = Quaternion.Euler (0f, 0f, 0f);
		while (Time.time < startTime + endTime) {
			// The boss's first child eases back to zero local rotation over 5 s, then is set
			// exactly.
			boss.transform.GetChild (0).localRotation = Quaternion.Lerp (boss.transform.GetChild (0).localRotation, toRot, (0.9f) * Time.deltaTime);
			yield return null;
		}
		boss.transform.GetChild (0).localRotation = toRot;
	}

	IEnumerator CameraWaitLerp() {
		float startTime = Time.time;
		float endTime = 4.5f;
		Vector3 toPos = new Vector3(CamController.instance.transform.position.x, CamController.instance.transform.position.y, CamController.instance.transform.position.z + 210f);
		Quaternion toRot = Quaternion.Euler(CamController.instance.gameObject.transform.localEulerAngles.x, 0f, CamController.instance.transform.localEulerAngles.z);
		while (Time.time < startTime + endTime) {
			CamController.instance.transform.position = Vector3.Lerp (CamController.instance.transform.position, toPos, 0.7f * Time.deltaTime);                 //lerp functionality to smoothly Lerp the camera environment.
			CamController.instance.gameObject.transform.rotation = Quaternion.Lerp (CamController.instance.gameObject.transform.rotation, toRot, (1f) * Time.deltaTime);
			// The field of view grows 0.35 per frame, capped at 55.
			cameraComp.fieldOfView += 0.35f;                                                                                                                 //field to view 
			if (cameraComp.fieldOfView > 55) {
				cameraComp.fieldOfView = 55;
			}
			yield return null;
		}
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (ReverseCameraWaitLerp ());
	}

	IEnumerator ReverseCameraWaitLerp() {
		
		float startTime = Time.time;
		float endTime = 2.8f;
		Vector3 toPos = new Vector3(CamController.instance.transform.position.x, 8.34f, transform.position.z - 8f);
		// The bike is recentered on x = 0 before the camera returns behind it.
		transform.position = new Vector3 (0f, transform.position.y, transform.position.z);
		while (Time.time < startTime + endTime) {
			CamController.instance.transform.position = Vector3.Lerp (CamController.instance.transform.position, toPos, 2.3f * Time.deltaTime);
			cameraComp.fieldOfView -= 0.35f;
			if (cameraComp.fieldOfView < 55) {
				cameraComp.fieldOfView = 55;
			}
			yield return null;
		}
		// The camera is snapped to the exact goal, because the Lerp alone only approaches it.
		CamController.instance.transform.position = toPos;

		cam.GetComponent <Grayscale>().enabled = false;
		cam.GetComponent <VignetteAndChromaticAberration>().enabled = false;
		GrayScaleCamera.gameObject.SetActive (false);
		cameraComp.cullingMask = oldMask;
		CamController.instance.csf.enabled = true;
		cameraComp.fieldOfView = 55;

		// Boss movement and the damage bar start only after the camera is back.
		BossFight.damageBarFlag = true;

		triggerFlag = false;
		BossMovement.instance.currSpeed = 1f;
		BossMovement.instance.isStartMovement = true;
	}

	void OnTriggerStay(Collider other) {
		
		if (other.gameObject.tag == "leftBoost") {
			playerRig.velocity = new Vector3(20f, playerRig.velocity.y, playerRig.velocity.z - 1);
		}
		
		if (other.gameObject.tag == "rightBoost") {
			playerRig.velocity = new Vector3(-20f, playerRig.velocity.y, playerRig.velocity.z - 1);
		}
		
		// triggerFlag plus the finish and death checks make a fall fire once, even though this
		// runs every physics step inside the trigger.
		if (other.gameObject.tag == "fallingDown" && triggerFlag == false && isLevelComplete == false && isDead == false) {
			triggerFlag = true;
			playerFallEffect(0);
		}
		
		if (other.gameObject.tag == "potHoles" && triggerFlag == false && isLevelComplete == false && isDead == false) {
			triggerFlag = true;

			playerFallEffect(2);
		}
	}

	IEnumerator ResetProp3Flag(float time)
	{
		yield return new WaitForSeconds (time);
		prop3Flag = false;
	}

	// for handling the falling of the bike after the death
	public void BikeFallEffect(int forceType) {
		// A convex collider is needed for a MeshCollider to sit on a non-kinematic Rigidbody.
		if (motorCycle_Bike.GetComponent<MeshCollider>() == null) {
			motorCycle_Bike.AddComponent<MeshCollider>();
			motorCycle_Bike.GetComponent<MeshCollider>().convex = true;
		}

		// The bike is detached so it no longer follows the player transform.
		motorCycle_Bike.transform.parent = transform.parent;
		
		// A bike that already has a body gets no new force, so a second call does nothing here.
		if (motorCycle_Bike.GetComponent<Rigidbody>() == null) {
			motorCycleRig = motorCycle_Bike.AddComponent<Rigidbody>();
			motorCycleRig.mass = 5;
				switch (forceType) {
				case 0:
					motorCycleRig.AddForce(new Vector3(5f * Random.Range(-0.5f,1f), -10f, 100f)*2, ForceMode.Impulse);
					// The bike passes through as a trigger for 0.35 s. Then its body is destroyed
					// and the collider turns solid, leaving it as a static obstacle.
					motorCycle_Bike.GetComponent<MeshCollider>().isTrigger = true;
					StartCoroutine(resetBikeCollider(motorCycle_Bike.GetComponent<MeshCollider>(), motorCycleRig));
					motorCycleRig.transform.RotateAroundLocal(Vector3.right,-30f);
					break;
				case 1:
					motorCycleRig.AddForce(new Vector3(5f * Random.Range(-0.5f,1f), 100f, 2f)*2, ForceMode.Impulse);
					break;
				default:
					break;
				}
		}
	}

	IEnumerator resetBikeCollider(MeshCollider bikeCollider, Rigidbody bikeRig) {
		yield return new WaitForSeconds(0.35f);
		Destroy(bikeRig);
		bikeCollider.isTrigger = false;
	}

	public void playerFallEffect(int forceType) {
		isDead = true;
		// If the effects source is busy, the death sound goes through the background channel so it
		// isn't cut off.
		if (SoundManager.instance.soundFx.isPlaying) {
            SoundManager.PlayBgAudioOneShot("death");
        } else {
            SoundManager.PlaySfx("death");
        }
		CamController.instance.fallCamEffect ();
		// The live body is hidden and the ragdoll dummy shown and detached in its place. Case 1
		// uses ForceMode.Force with a *100 factor, unlike the impulses in cases 0 and 2.
		playermain_body.SetActive(false);
		dummy.SetActive (true);
		dummy.transform.parent = transform.parent;
		switch (forceType) {
		case 0:
			dummy.GetComponent<Rigidbody>().AddForce(new Vector3(5f * Random.Range(-0.5f,1f), 600f, 25f)*2, ForceMode.Impulse);
			BikeFallEffect(1);
			break;
		case 1:
			dummy.GetComponent<Rigidbody>().AddForce(new Vector3(5f * Random.Range(-1f, 1f), Random.Range(900f, 1200f), Random.Range(200f,600f))*100, ForceMode.Force);
			dummy.transform.Rotate(new Vector3(0, Random.Range(-50f, 50f), 0));
			
			BikeFallEffect(1);

			break;
		case 2:
			dummy.GetComponent<Rigidbody>().AddForce(new Vector3(5f * Random.Range(-0.5f,1f), 600f, 25f)*2, ForceMode.Impulse);
			BikeFallEffect(0);
			break;
		default:
			break;
		}

		// The camera follows the ragdoll from here on.
		CamController.instance.ChangeFollowTarget (dummy.transform);
		Handheld.Vibrate();
		StartCoroutine(stopAndGameOver());
	}

	public void playerFinishAnim() {
		StartCoroutine(delayFinishAnim());
	}

	IEnumerator delayFinishAnim() {
		// The integer Random.Range(1, 3) picks End_anim1 or End_anim2. getMainBodyAnimRef sets
		// those clips to play once at 4.5x speed.
		int finishAnimClip = Random.Range(1, 3);
		playermain_anim.Play ("End_anim"+finishAnimClip);
		yield return new WaitForSeconds (0.215f);
		// The body is detached after 0.215 s so it stops following the bike, and LateUpdate then
		// straightens it.
		playermain_body.transform.parent = this.transform.parent;
		levelFinishEffectFlag = true;
	}

	void LateUpdate() {
		if (levelFinishEffectFlag) {
			// Unscaled time keeps this straightening at full speed even while killEffect has
			// slowed time to 0.5.
			playermain_body.transform.rotation = Quaternion.Slerp (playermain_body.transform.rotation, Quaternion.Euler(0f,0f,0f), 5f * Time.unscaledDeltaTime);
		}
	}

	IEnumerator stopAndGameOver() {
		yield return new WaitForSeconds (0.002f);
		// Velocity is zeroed just before the downward force starts and GameOver is called.
		playerRig.velocity = Vector3.zero;
		addForceFlag = true;
	GameManager.instance.GameOver ();
	}

	IEnumerator TurnOffPlayerRagdoll(float offTime) {
		yield return new WaitForSeconds (offTime);
		dummy.SetActive (false);
	}

	// To remove the object.
	IEnumerator removeObject(GameObject obj, Rigidbody rig) {
		yield return new WaitForSeconds (0.4f);

		rig.AddForce(new Vector3(Random.Range(-1.5f,1.5f), -5, 50)*20);
		yield return new WaitForSeconds (1f);
		if (rig != null) {
			Destroy (rig, 0);
		}
		
		if (obj != null) {
			Destroy (obj, 0.5f);
		}
	}

	void getHitForce() {
		// Only the first hit's velocity is kept for the ragdoll.
		if (recorded == true) {
			return;
		}
		hitForce = playerRig.velocity;		// Getting the velocity that has to be used while creating a ragdoll.
		recorded = true;
		GameStatistics.Hit_Obstacles_X_Times++;
	}


	// Closure/callback function for wheel collision
	public void killCharacter() {
		character.SetActive (false);
		killEffect ();
		// gameOver = 1 stops manageRigidBody's ground and air handling and the side bounds.
		gameOver = 1;
		GameManager.instance.GameOver ();
		isDead = true;
		CharacterCollision.isCharacterHit = false;
		charHit = false;
	}

	void killEffect(){
		// shake and refine the animation
		iTween.ShakePosition(cam, new Vector3(2f, 1f,0f), 0.6f);
		bike.AddComponent<Rigidbody>();
		// Half time scale gives the slow-motion crash. It stays until something else sets it back;
		// Awake resets it to 1.
		Time.timeScale = 0.5f;
		// The integer Random.RandomRange(-1, 1) gives -1 or 0, so the bike is thrown left or
		// straight.
		bike.GetComponent<Rigidbody>().AddForce(new Vector3((5 * Random.RandomRange(-1, 1)), 30f, 10f) * 3f, ForceMode.Impulse);
		if (cam.GetComponent<UnityStandardAssets.Utility.CustomSmoothFollow>() != null) {
			cam.GetComponent<UnityStandardAssets.Utility.CustomSmoothFollow>().enabled = false;
		}

		// Disabling this component ends all further Update and FixedUpdate work on the bike.
		transform.GetComponent<MovementController> ().enabled = false;
		bike.transform.GetComponent<MeshCollider> ().enabled = true;
		if (bikeAnimator != null) {
			bikeAnimator.enabled = false;
		}
	}

	public void performWheelie(float duration) {
		if (isLevelComplete == true || isDead == true) {
			return;
		}
		StartCoroutine(Wheelie(duration));
	}

	IEnumerator Wheelie(float stuntDuration)
	{
		// The rotating part is moved under the wheelie pivot so it lifts about the rear. At the
		// end it is moved to the pivot's grandparent.
		bike_Rotate.transform.parent = pc6_forWheelie;
		CamController.instance.csf.changeFOV (105f, false, true);

		// With a duration of 2: the front rises to -25 degrees over 0.8 s, lands after 1.05 s with
		// a bounce over 1 s, the side view ends at 1.55 s, and everything resets at 2.05 s.
		iTween.RotateTo(pc6_forWheelie.gameObject, iTween.Hash("x", -25f, "isLocal", true, "time", stuntDuration / 2.5f, "easetype", iTween.EaseType.easeOutCirc));

		yield return new WaitForSeconds(stuntDuration / 2 + 0.05f);

		iTween.RotateTo(pc6_forWheelie.gameObject, iTween.Hash("x", 0f, "isLocal", true, "time", stuntDuration / 2, "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds(stuntDuration / 4);

		CamController.instance.csf.sideViewOn = false;
		yield return new WaitForSeconds(stuntDuration / 4);
		// The pivot is zeroed before the bike leaves it, so the next wheelie starts level.
		pc6_forWheelie.transform.localRotation = Quaternion.identity;
		bike_Rotate.transform.parent = pc6_forWheelie.parent.parent;
	}

	// repositiong : setting up the initial position of the bike during the initialization and usage
	public void moveToGameplay(Vector3 toPoint, float offsetZ) {                  
		transform.position = new Vector3(toPoint.x, transform.position.y, toPoint.z - offsetZ);
	}

	// repositioning the player to the homepage before moving to the role player and the home-bike collision
	public void moveToHome(Vector3 toPoint) {                                     
		// With a t of deltaTime * 60 (about 1 at 60 fps), x is effectively set to 0 after the bike
		// is placed at y = 1.
		playerRig.velocity = new Vector3(playerRig.velocity.x, playerRig.velocity.y, 250);
		transform.position = new Vector3(toPoint.x, 1, toPoint.z);                    // here given startPoint is the srpawn point of both the  home and selection bike
		transform.position = Vector3.Lerp(transform.position, new Vector3(0f, transform.position.y, transform.position.z), Time.deltaTime * 60);
	}
}
