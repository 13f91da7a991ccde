/*
 * Moves a player along the inside of a four-walled tunnel in fixed lanes. Left and right input
 * steps it through twelve lane positions, three per wall. Stepping past a wall's edge lane turns
 * the player and cameras and points Physics.gravity at the new wall. UpdateMovement picks the next
 * enumPos with GetNextMovePos, and GetMoveOrRotVector returns that lane's target and may start a
 * turn; Update then eases toward the target, RoateCamer finishes any turn, and SetUpGravity
 * re-applies gravity every frame. Jump, the collision and trigger callbacks, and the delayed
 * coroutines handle landing, pickups, falling out and winning, and write the end-of-level result
 * into LevelCompleted.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QualatraLevelCompleted;

public class CharacterController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so if several controllers exist the one that woke last is the one other
	/// code reaches through this field.
	/// </summary>
	public static CharacterController instance;
	/// <summary>
	/// Used as a Lerp factor with Time.deltaTime: at 20 and 60 fps the factor is about 0.33, so
	/// each frame covers roughly a third of the remaining gap to the lane target.
	/// </summary>
	public float MovementSpeed = 20f;

	/// <summary>
	/// Lerp rate for the wall-turn rotation in RoateCamer, scaled by Time.deltaTime the same way as
	/// MovementSpeed.
	/// </summary>
	public float RoationSpeed = 10;

	public float SmoothTime = 0f;
	public GameObject dragDall;
	public GameObject mainObject;

	public List<AudioClip> FallinHole = new List<AudioClip>();

	public List<AudioClip> DieSound = new List<AudioClip>();

	/// <summary>
	/// Divisor in UpdateSpeed: the animator speed is the stage running speed divided by this value.
	/// </summary>
	public float SpeedFactor = 10;
	/// <summary>
	/// GetMoveOrRotVector compares this pair to decide whether a lane change crosses onto another
	/// wall, so both must be updated together on every move.
	/// </summary>
	enumPos CurrentPostion = enumPos.Bottom;
	enumPos PreviosPostion = enumPos.Bottom;
	/// <summary>
	/// Euler target for the player and cameras; only z is ever set, to 0 for the bottom wall, -90
	/// for the left, -180 for the top and 90 for the right.
	/// </summary>
	Vector3 RotateTO = Vector3.zero;
	/// <summary>
	/// Target of the latest lane change; outside a turn Update follows only its component along the
	/// current floor wall.
	/// </summary>
	Vector3 MoveTo = new Vector3(0, -3f , 2.301394f);
	/// <summary>
	/// Copy of MoveTo that the second movement branch of Update follows once isMoving is false;
	/// SetCorrectPostion can also rewrite it to the exact lane point.
	/// </summary>
	Vector3 SimpleMoveTo = new Vector3(0, -3f , 2.301394f);

	public GameObject Shadow;

	public AudioClip RotationSound;
	public List<AudioClip> jumpVoiceSound = new List<AudioClip>();
	public List<AudioClip> WinSound = new List<AudioClip>();



	public GameObject mainCam;
	public List<GameObject> CameraList = new List<GameObject>();
	public GameObject Camera2;
	public GameObject Camera1;
	public GameObject Camera3;
	public GameObject Camera4;


	/// <summary>
	/// Selects which wall acts as the floor: it sets the gravity direction, the jump direction and
	/// which axis a lane move changes.
	/// </summary>
	[HideInInspector]
	public enumCurrentLanding currentLanding;

	private InPuts inputs;

	public List<AnimationClass> Animations = new List<AnimationClass>();


	private float height;
	/// <summary>
	/// Lerp rate used by MoveToTeleporter to pull the player toward the teleporter after a win.
	/// </summary>
	float selfMoveTime = 5;

	StageSpawner sp;


	/// <summary>
	/// True while a wall turn runs; Update then moves on both axes, and Jump refuses to fire until
	/// the turn is within 4 degrees of RotateTO.
	/// </summary>
	bool isRotateStart;

	[HideInInspector]
	public bool isGrounded;

	[HideInInspector]
	public bool isGameOver;



	[HideInInspector]
	public int DamonCount = 0;

	bool isFlying;



	private bool isMoving;

	public bool isSimpleMoveStarted;

	public bool isDoubleJumpStarted;

	enumAnimationType animationType;
	enumAnimationType PrivsAnimationType;

	public bool isSimpleRotate;



	public Animator animator;
	public int state;


	private Vector3 telPorterPos;

	float wallDistance = 2.3f;


	/// <summary>
	/// Set by hitting the "Feg" collider; it ends the MoveToTeleporter loop.
	/// </summary>
	bool telHit;



	float camDistance;

	[HideInInspector]
	public bool isGamePause;


	public GameObject innerObject;

	public GameObject Env;

	public GameObject SkyeRoot;


	/// <summary>
	/// Launch speed of the first jump; jumpPower2 is used for the second jump before landing.
	/// </summary>
	[HideInInspector]
	public float jumpPower = 20;

	public float jumpPower2 = 10;
	/// <summary>
	/// Size of the gravity that SetUpGravity points at the current floor wall.
	/// </summary>
	public float Gravity = 12f;
	float vel;
	/// <summary>
	/// Counts jumps since the last "Block" landing; Jump only launches for counts 1 and 2.
	/// </summary>
	int jumpCount;
	bool jumpJustStarted;


	void Awake()
	{
	
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		inputs = InPuts.Instance;
		// Collider height is cached here; the shown code does not read it again.
		height = GetComponent<Collider> ().bounds.size.y;
		sp = StageSpawner.Instance;

		UpdateAnimatiinSpeed ();

		animator = GetComponentInChildren<Animator>();



		// The starting target is the centre bottom lane at the current depth, and isMoving is set
		// so Update slides x to 0 straight away.
		MoveTo = new Vector3 (0, -wallDistance, transform.position.z);
		isMoving = true;
	}

	void OnEnable()
	{

		// Snaps x to the centre lane whenever the object is enabled, keeping y and z.
		transform.position = new Vector3 (  0, transform.position.y, transform.position.z);

		EventDelegateS.onGameLoss += GamelossHandeler;
		
	}
	void OnDisable()
	{
		// Unsubscribing here keeps the static event from calling into this component while it is
		// disabled or after it is destroyed.
		EventDelegateS.onGameLoss -= GamelossHandeler;
	}
	public void GamelossHandeler()
	{
			
		StartCoroutine (GameLoss ());
	}
	public void UpdateMovement(enumInputAction Action)
	{
	
		if (!isGameOver)
		{
		    // Depth is pinned to 2.3 before the target is built, because GetMoveOrRotVector copies
		    // transform.position.z into every lane target.
		    transform.position = new Vector3 (  transform.position.x, transform.position.y, 2.3f);
			switch (Action)
			{
				case enumInputAction.left:
				{

						isMoving = true;
						isSimpleMoveStarted = true;
						// PreviosPostion must be saved before GetNextMovePos overwrites
						// CurrentPostion, since GetMoveOrRotVector reads both to detect a wall
						// crossing.
						PreviosPostion = CurrentPostion;

						CurrentPostion = GetNextMovePos (true);
						MoveTo = GetMoveOrRotVector ();
						SimpleMoveTo = MoveTo;
						inputs.CurrentInput = enumInputAction.none;

				}
				break;
				case enumInputAction.rihgt:
				{

						isMoving = true;
						isSimpleMoveStarted = true;
						PreviosPostion = CurrentPostion;


						CurrentPostion = GetNextMovePos (false);
						MoveTo = GetMoveOrRotVector ();
						SimpleMoveTo = MoveTo;
						inputs.CurrentInput = enumInputAction.none;

				}
				break;
			}
            }


	}
	void Update()
	{

            if (isMoving)
            {
                Vector3 MovePos = Vector3.zero;
                // During a turn the whole MoveTo vector is followed so the player crosses the
                // corner on both axes. Otherwise only the axis along the floor wall moves: moving
                // from Bottom to BottomLeft changes x from 0 toward -2, while y stays with the
                // Rigidbody, gravity and jumps.
                if (isRotateStart)
                {
                    MovePos = MoveTo;
                }
                else
                {
                    switch (currentLanding)
                    {

                        case enumCurrentLanding.Bottom:
                            {
								MovePos = new Vector3(MoveTo.x, transform.position.y, transform.position.z);
                              break;
                        }
                        case enumCurrentLanding.Top:
                        {
								MovePos = new Vector3(MoveTo.x, transform.position.y, transform.position.z);

                                break;
                            }

                        case enumCurrentLanding.Left:
                        {

								MovePos = new Vector3(transform.position.x, MoveTo.y, transform.position.z);

                                break;
                            }
                        case enumCurrentLanding.Right:
                        {

								MovePos = new Vector3(transform.position.x, MoveTo.y, transform.position.z);

                                break;
                            }


                    }

                }

                if (!isGameOver)
                {

                    // Lerp by a frame-scaled fraction approaches the target ever more slowly and
                    // does not land on it exactly.
                    transform.position = Vector3.Lerp(transform.position, MovePos, Time.deltaTime * MovementSpeed);
                }
            }


		// Gravity is rewritten every frame from currentLanding, so a new landing set by a turn
		// takes effect here. This also replaces the zero gravity set when turning onto the top
		// wall.
		SetUpGravity();
		RoateCamer();


            // Second movement path: runs only after isMoving has been cleared, while grounded and
            // with a lane move pending. It uses the same per-wall axis rule as above but follows
            // SimpleMoveTo.
            if (isSimpleMoveStarted && !isGameOver && !isMoving && isGrounded)
            {

                Vector3 MovePos = Vector3.zero;
                switch (currentLanding)
                {

                    case enumCurrentLanding.Bottom:
                        {
							MovePos = new Vector3(SimpleMoveTo.x, transform.position.y, transform.position.z);
                            break;
                        }
                    case enumCurrentLanding.Top:
                        {
							MovePos = new Vector3(SimpleMoveTo.x, transform.position.y, transform.position.z);

                            break;
                        }

                    case enumCurrentLanding.Left:
                        {
							MovePos = new Vector3(transform.position.x, SimpleMoveTo.y, transform.position.z);

                            break;
                        }
                    case enumCurrentLanding.Right:
                        {
					        MovePos = new Vector3(transform.position.x, SimpleMoveTo.y, transform.position.z);

                            break;
                        }


                }

				if (!isGameOver) {

					transform.position = Vector3.Lerp (transform.position, MovePos, Time.deltaTime * MovementSpeed);
				}
				// The move counts as finished once Common.ComapreVecter3 matches the position to
				// SimpleMoveTo with tolerance 0.01; only then is isSimpleMoveStarted cleared.
				if (Common.ComapreVecter3 (transform.position, SimpleMoveTo, 0.01f)) {
					isSimpleMoveStarted = false;
				}
            }

		// Animation state and speed are refreshed every frame, including after game over.
		UpdateAnimation ();
		UpdateSpeed ();
	}

	void OnCollisionEnter(Collision col)
	{


		// Handled before the isGameOver check because this collider is reached after the Win
		// trigger, which has already set isGameOver.
		if (col.collider.tag == "Feg")
		{
			if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
			{
				if (WinSound.Count != 0) {
					GetComponent<AudioSource> ().PlayOneShot (WinSound [UnityEngine.Random.Range (0, WinSound.Count)]);
				}
			}
			StartDelayStater ();

			col.collider.GetComponent<GlassFull>().BlastGlass();
			StopCoroutine ("MoveToTeleporter");

			// Gravity was switched off for the pull toward the teleporter; turning it back on lets
			// the player drop once the glass is hit.
			GetComponent<Rigidbody> ().useGravity = true;
			// Ends the while loop in MoveToTeleporter on its next pass.
			telHit = true;

			innerObject.SetActive (false);
		}
		if (isGameOver)
			return;
		
		// Touching a "Block" counts as landing: the jump counter resets so the next two jumps are
		// allowed again.
		if (col.collider.tag == "Block")
		{
			jumpCount = 0;
			isGrounded = true;

			isDoubleJumpStarted = false;

			animationType = enumAnimationType.Run;

		}
	}

	void OnTriggerEnter(Collider other)
	{
		
		// Teleporter and "Exp" triggers are handled before the isGameOver check, so they still act
		// after the level has ended.
		if (other.tag == "Teleporter") {
			dragDall.SetActive (false);
			mainObject.SetActive (false);
		}
		if (other.tag == "Exp") {
			ExploationForce expf = other.transform.parent.GetComponent<ExploationForce>();
			StartCoroutine(expf.Discurect(0));
		}


		if (isGameOver)
			return;

		// Win path: stops the stage and input, disables stage colliders, switches off gravity and
		// starts pulling the player toward the object tagged "Teleporter".
		if (other.tag == "Win")
		{
			MoveStage.Instance.isStopMove = true;
			isGameOver = true;
			StageSpawner.Instance.DeActiveAllTheCollider ();
			telPorterPos = GameObject.FindGameObjectWithTag ("Teleporter").transform.position;
			GetComponent<Rigidbody> ().useGravity = false;
			animator.SetBool ("IsWin", true);


			StartCoroutine (MoveToTeleporter ());
			LevelCompleted.success = true;

			// Capped at 3, the highest count WinWithDelay2 scores. Item triggers are skipped after
			// isGameOver, so the count cannot rise after this point.
			if (DamonCount > 3) {
				DamonCount = 3; 
			}

		}

     
		// Loss path: ends the level and plays a fall sound. It spawns the same "Win" reference
		// object as a win, with LevelCompleted.success set to false to tell the two outcomes
		// apart.
		if (other.tag == "DeathZone")
		{
			MoveStage.Instance.isStopMove = true;
			isGameOver = true;
			StageSpawner.Instance.DeActiveAllTheCollider ();
			animationType = enumAnimationType.Falling;

			MoveStage.Instance.isStopMove = true;
			instance.isGameOver = true;

			LevelCompleted.success = false;
	
			if (PlayerPrefs.GetInt("SoundsActive", 1)==1)
			{
				if (FallinHole.Count != 0) {
					GetComponent<AudioSource> ().PlayOneShot (FallinHole [UnityEngine.Random.Range (0, FallinHole.Count)]);
				}
			}
			// List.Find returns null when no entry is named "Win", so .Obj needs that entry to
			// exist in ReferenceObject.
			Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);

		}

		if (other.tag == "Item")
		{


			Items its = other.gameObject.GetComponent<Items> ();
			if (its) {

				// Coin and Damon items both go through HandelCoinCollistion, and Damon also adds
				// to DamonCount. Enemies and SpacailItems are ignored here.
				switch (its.ItemType) {
				case enumItemType.Coin:
					{
						HandelCoinCollistion (its);
						break;
					}
				case enumItemType.Enemies:
					{
						break;
					}
				case enumItemType.SpacailItems:
					{
						break;
					}
				case enumItemType.Damon:
					{
						DamonCount++;
						HandelCoinCollistion (its);
						break;
					}


				}


			}
		}


		   if (other.tag == "Instruction")
		{
		
			StartCoroutine (other.GetComponent<Instruction>().isStart());
		}
	}

	/// <summary>
	/// Eases the player toward telPorterPos about once per frame, with no time limit, until telHit
	/// is set by the "Feg" collision.
	/// </summary>
	IEnumerator MoveToTeleporter()
	{
		yield return new WaitForSeconds(0);
		while(!telHit)
		{
			transform.position = Vector3.Lerp (transform.position, telPorterPos, Time.deltaTime * selfMoveTime);
			yield return new WaitForSeconds(Time.deltaTime);
		}

	}

	public void UpdateAnimatiinSpeed()
	{
		foreach (var item in Animations) {
		}

	}

	void UpdateAnimation()
	{

        // Sends the weapon state to the animator only when it changes. PrivWPState starts at -1,
        // so the first call sends it unless the state is itself -1.
        if (PrivWPState!= WeaponSystem.instance.Wepon.State)
        {
			animator.SetInteger("State", WeaponSystem.instance.Wepon.State);
            PrivWPState = WeaponSystem.instance.Wepon.State;
        }

	}
    int PrivWPState = -1;



	public static int Attack_sword = Animator.StringToHash("BaseLayer.Attack_sword");
	public static int Attack_Fire = Animator.StringToHash("BaseLayer.FireThrow");
	public static int Attack_sword_Jump = Animator.StringToHash("BaseLayer.Attack_sword_with_jump");

	void StartJump()
	{
	}



	/// <summary>
	/// Lane graph: left and right step through the three lanes of a wall, and an edge lane leads to
	/// the near edge lane of the adjacent wall. While airborne and already lifted off the floor,
	/// the step skips to the next wall's centre lane instead. Each enumPos case returns in both
	/// branches, so enumPos.none comes back only for a position outside these cases.
	/// </summary>
	enumPos GetNextMovePos(bool isLeft)
	{
		switch (CurrentPostion)
		{
			case enumPos.Bottom:
			{
				if (isLeft)
				{
					return enumPos.BottomLeft;
				} else
				{
					return enumPos.BottomRight;
				}
			}



			case enumPos.BottomLeft:
			{
				if (isLeft)
				{
					{

						if (!isGrounded)
						{
							// The floor wall sits at y = -2.3, so y above -2 means the jump has
							// lifted the player clear. Pressing left from BottomLeft then returns
							// Left, the centre of the left wall, instead of its near edge lane
							// LeftRigt.
							if (transform.position.y > -2)
								return enumPos.Left;

						}
						return enumPos.LeftRigt;

					}
				} else
				{

					return enumPos.Bottom;

				}

			}




			case enumPos.BottomRight:
			{
				if (isLeft)
				{

					return enumPos.Bottom;
				} else
				{

					if (!isGrounded)
					{
						if (transform.position.y > -2)
							return enumPos.Right;
					}
					return enumPos.RightLeft;
				}

			}
			case enumPos.Left:
			{
				if (isLeft)
				{
					return enumPos.LeftLeft;

				} else
				{
					return enumPos.LeftRigt;

				}

			}
			case enumPos.LeftLeft:
			{
				if (isLeft)
				{

					// Same airborne shortcut rotated to the left wall: that wall is at x = -2.3,
					// so x above -2 means the player is off it and lands on the top centre lane.
					if (!isGrounded)
					{
						if (transform.position.x > -2)
							return enumPos.Top;
					}
					return enumPos.TopRight;

				} else
				{

					return enumPos.Left;

				}


			}
			case enumPos.LeftRigt:
			{
				if (isLeft)
				{
					return enumPos.Left;

				}  else
				{

					if (!isGrounded)
					{
						if (transform.position.x > -2)
							return enumPos.Bottom;
					}
					return enumPos.BottomLeft;

				}


			}
			case enumPos.Top:
			{
				if (isLeft)
				{

					return enumPos.TopLeft;

				} else
				{

					return enumPos.TopRight;

				}

			}
			case enumPos.TopLeft:
			{
				if (isLeft)
				{

					if (!isGrounded)
					{
						if (transform.position.y < 2)
							return enumPos.Right;
					}
					return enumPos.RigitRight;
				} else
				{
					return enumPos.Top;

				}


			}
			case enumPos.TopRight:
			{
				if (isLeft)
				{

					return enumPos.Top;

				}  else
				{
					if (!isGrounded)
					{
						if (transform.position.y < 2)
							return enumPos.Left;
					}
					return enumPos.LeftLeft;
				}


			}
			case enumPos.Right:
			{
				if (isLeft)
				{
					return enumPos.RightLeft;
				}
				else
				{
					return enumPos.RigitRight;
				}

			}

			case enumPos.RightLeft:
			{
				if (isLeft)
				{
					if (!isGrounded)
					{
						if (transform.position.x < 2)
							return enumPos.Bottom;
					}
					return enumPos.BottomRight;
				}
				else
				{
					return enumPos.Right;
					
				}


			}
			case enumPos.RigitRight:
			{
				if (isLeft)
				{
					return enumPos.Right;
				}else
				{
					if (!isGrounded)
					{
						if (transform.position.x < 2)
							return enumPos.Top;
					}
					return enumPos.TopLeft;
				}


			}

		}
		return enumPos.none;
	}

	/// <summary>
	/// Turns run in two phases. First Camera1, the player and every CameraList entry are eased
	/// toward RotateTO until the player is within 1 degree. Then only Camera1 and the player keep
	/// easing until the player is within 0.1 degrees, and all of them are snapped exactly onto
	/// RotateTO. The player's new rotation is eased from Camera.main's rotation, not from its own
	/// previous one.
	/// </summary>
	public void RoateCamer()
	{
		if (isRotateStart)
		{
	
			Camera1.transform.rotation = Quaternion.Lerp(Camera1.transform.rotation, Quaternion.Euler(RotateTO), Time.deltaTime * RoationSpeed);

			transform.rotation = Quaternion.Lerp (Camera.main.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);

			foreach (var item in CameraList)
			{
				item.transform.rotation = Quaternion.Lerp (item.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			}


			if (Quaternion.Angle (transform.rotation, Quaternion.Euler (RotateTO)) < 1)
			{
				isRotateStart = false;
				isSimpleRotate = true;
			}

		}
		if (isSimpleRotate && !isRotateStart)
		{
			Camera1.transform.rotation = Quaternion.Lerp(Camera1.transform.rotation, Quaternion.Euler(RotateTO), Time.deltaTime * RoationSpeed);
		
			transform.rotation = Quaternion.Lerp (Camera.main.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);

			if (Quaternion.Angle (transform.rotation, Quaternion.Euler (RotateTO)) < 0.1f)
			{
				isSimpleRotate = false;
				// The snap removes the small remaining angle that frame-scaled Lerp never fully
				// closes, so every camera ends on the same exact angle.
				transform.rotation = Quaternion.Euler (RotateTO);
				Camera1.transform.rotation = Quaternion.Euler (RotateTO);

				foreach (var item in CameraList)
				{
					item.transform.rotation = Quaternion.Euler (RotateTO);
				}
			}

		}

	}

	/// <summary>
	/// Returns the lane target. When PreviosPostion is on another wall, it also starts the wall
	/// turn by setting RotateTO, currentLanding and isRotateStart. Targets sit on a wall plane at
	/// ±wallDistance with lanes at -2, 0 and 2 along it; for example, BottomLeft is (-2, -2.3, z).
	/// </summary>
	Vector3 GetMoveOrRotVector()
	{
		switch (CurrentPostion)
		{
			case enumPos.Bottom:
			{
				if (PreviosPostion == enumPos.LeftRigt || PreviosPostion == enumPos.RightLeft)
				{
					RotateTO = new Vector3 (0, 0, 0);
					currentLanding = enumCurrentLanding.Bottom;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (0, -wallDistance, transform.position.z);
				}
				else
				{
					isMoving = true;
					return new Vector3 (0, -wallDistance, transform.position.z);
				}
			}
			case enumPos.BottomLeft:
			{
				if (PreviosPostion == enumPos.Bottom)
				{
					isMoving = true;
					return new Vector3 (-2f, -wallDistance, transform.position.z);
				} else if (PreviosPostion == enumPos.LeftRigt)
				{
					RotateTO = new Vector3 (0, 0, 0);
					currentLanding = enumCurrentLanding.Bottom;
					isRotateStart = true;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					isMoving = true;
					animationType = enumAnimationType.Run;
					return new Vector3 (-2f,-wallDistance, transform.position.z);
				}
			}
			break;

			case enumPos.BottomRight:
			{
				if (PreviosPostion == enumPos.Bottom)
				{
					isMoving = true;
					return new Vector3 (2f, -wallDistance, transform.position.z);
				}
				else if (PreviosPostion == enumPos.RightLeft)
				{
					RotateTO = new Vector3 (0, 0, 0);
					currentLanding = enumCurrentLanding.Bottom;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (2f, -wallDistance, transform.position.z);
				}
			}
			break;

			case enumPos.Left:
			{
				isMoving = true;

				if (PreviosPostion == enumPos.BottomLeft || PreviosPostion == enumPos.TopRight)
				{
					RotateTO = new Vector3 (0, 0, -90);
					currentLanding = enumCurrentLanding.Left;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
					if (RotationSound) {
						GetComponent<AudioSource> ().PlayOneShot (RotationSound);
					}
				}
					return new Vector3 (-wallDistance, 0, transform.position.z);
				}
				return new Vector3 (-wallDistance , 0, transform.position.z);

			}
			case enumPos.LeftLeft:
			{
				if (PreviosPostion == enumPos.Left)
				{
					isMoving = true;
					return new Vector3 (-wallDistance, 2f, transform.position.z);
				}
				else if (PreviosPostion == enumPos.TopRight)
				{
					RotateTO = new Vector3 (0, 0, -90);
					currentLanding = enumCurrentLanding.Left;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (-wallDistance,2f, transform.position.z);
				}
			}
			break;
			case enumPos.LeftRigt:
			{
				if (PreviosPostion == enumPos.Left)
				{
					isMoving = true;
					return new Vector3 (-wallDistance, -2f, transform.position.z);
				}
				else if (PreviosPostion == enumPos.BottomLeft)
				{
					RotateTO = new Vector3 (0, 0, -90);
					currentLanding = enumCurrentLanding.Left;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (-wallDistance, -2f, transform.position.z);
				}
			}
			break;
			case enumPos.Top:
			{
				if (PreviosPostion == enumPos.LeftLeft || PreviosPostion == enumPos.RigitRight)
				{
					RotateTO = new Vector3 (0, 0, -180);
					Physics.gravity = Vector3.zero;
					currentLanding = enumCurrentLanding.Top;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (0,wallDistance, transform.position.z);
				} else {
					isMoving = true;
					return new Vector3 (0, wallDistance, transform.position.z);
				}

			} 
			case enumPos.TopLeft:
			{
				if (PreviosPostion == enumPos.Top)
				{
					isMoving = true;
					// On the top wall the view is rolled by -180 degrees, so the lane called
					// TopLeft sits at +x; likewise LeftLeft on the left wall is at y = +2.
					return new Vector3 (2f,wallDistance, transform.position.z);
				}
				else if (PreviosPostion == enumPos.RigitRight)
				{
					RotateTO = new Vector3 (0, 0, -180);
					currentLanding = enumCurrentLanding.Top;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (2f, wallDistance, transform.position.z);
				}
			}
			break;
			case enumPos.TopRight:
			{
				if (PreviosPostion == enumPos.Top)
				{
					isMoving = true;
					return new Vector3 (-2f, wallDistance, transform.position.z);
				}
				else if (PreviosPostion == enumPos.LeftLeft)
				{
					RotateTO = new Vector3 (0, 0, -180);
					currentLanding = enumCurrentLanding.Top;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (-2f, wallDistance, transform.position.z);
				}
			}
			break;
			case enumPos.Right:
			{
				if (PreviosPostion == enumPos.TopLeft || PreviosPostion == enumPos.BottomRight)
				{
					RotateTO = new Vector3 (0, 0, 90);

					currentLanding = enumCurrentLanding.Right;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (wallDistance,0, transform.position.z);
				} else
				{
					isMoving = true;
					return new Vector3 (wallDistance,0, transform.position.z);
				}
			}
			case enumPos.RightLeft:
			{
				if (PreviosPostion == enumPos.Right)
				{
					isMoving = true;
					return new Vector3 (wallDistance, -2f, transform.position.z);
				}
				else if (PreviosPostion == enumPos.BottomRight)
				{
					RotateTO = new Vector3 (0, 0, 90);
					currentLanding = enumCurrentLanding.Right;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (wallDistance, -2f, transform.position.z);
				}
			}
			break;
			case enumPos.RigitRight:
			{
				if (PreviosPostion == enumPos.Right)
				{
					isMoving = true;
					return new Vector3 (wallDistance, 2f, transform.position.z);
				}
				else if (PreviosPostion == enumPos.TopLeft)
				{
					RotateTO = new Vector3 (0, 0, 90);
					currentLanding = enumCurrentLanding.Right;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
					if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
					{
						if (RotationSound) {
							GetComponent<AudioSource> ().PlayOneShot (RotationSound);
						}
					}
					return new Vector3 (wallDistance ,2f, transform.position.z);
				}
			}
			break;
		}
		// Reached for enumPos.none, or when a lane is entered from a previous position that none
		// of the branches above expect. Clearing isMoving stops the first movement branch in
		// Update, and the zero returned here also becomes SimpleMoveTo in UpdateMovement.
		isMoving = false;
		return Vector3.zero;
	}




	/// <summary>
	/// Sets SimpleMoveTo to the exact lane point of CurrentPostion at the current depth, using the
	/// same coordinates as GetMoveOrRotVector. The value it returns is always Vector3.zero, so its
	/// effect is only the SimpleMoveTo update.
	/// </summary>
	public Vector3 SetCorrectPostion()
	{
		switch (CurrentPostion)
		{
			case enumPos.Bottom:
			{

				SimpleMoveTo = new Vector3 (0, -wallDistance, transform.position.z);
				break;
			}
			case enumPos.BottomLeft:
			{

				SimpleMoveTo = new Vector3 (-2f, -wallDistance, transform.position.z);
				break;
			}

			case enumPos.BottomRight:
			{

				SimpleMoveTo = new Vector3 (2f, -wallDistance, transform.position.z);
				break;
			}

			case enumPos.Left:
			{

				SimpleMoveTo = new Vector3 (-wallDistance, 0, transform.position.z);
				break;
			}
			case enumPos.LeftLeft:
			{

				SimpleMoveTo = new Vector3 (-wallDistance, 2f, transform.position.z);
				break;
			}
			case enumPos.LeftRigt:
			{

				SimpleMoveTo = new Vector3 (-wallDistance, -2f, transform.position.z);
				break;
			}
			case enumPos.Top:
			{

				SimpleMoveTo = new Vector3 (0, wallDistance, transform.position.z);
				break;
			}
			case enumPos.TopLeft:
			{

				SimpleMoveTo = new Vector3 (2f, wallDistance, transform.position.z);
				break;
			}
			case enumPos.TopRight:
			{

				SimpleMoveTo = new Vector3 (-2f, wallDistance, transform.position.z);
				break;
			}
			case enumPos.Right:
			{

				SimpleMoveTo = new Vector3 (wallDistance, 0, transform.position.z);
				break;
			}
			case enumPos.RightLeft:
			{

				SimpleMoveTo = new Vector3 (wallDistance, -2f, transform.position.z);
				break;
			}
			case enumPos.RigitRight:
			{

				SimpleMoveTo = new Vector3 (wallDistance, 2f, transform.position.z);
				break;
			} 
		}
		    return Vector3.zero;
	}
	public void SetUpGravity()
	{
		// Gravity points toward the current floor wall. For example, Gravity 12 on the Left
		// landing gives (-12, 0, 0), toward the wall at x = -2.3.
		if (currentLanding == enumCurrentLanding.Left)
		{
			Physics.gravity = new Vector3 (-Gravity, 0, 0);
		}
		if (currentLanding == enumCurrentLanding.Bottom)
		{	
			Physics.gravity = new Vector3 (0, -Gravity, 0);
		}
		if (currentLanding == enumCurrentLanding.Top)
		{
			Physics.gravity = new Vector3 (0, Gravity, 0);
		}
		if (currentLanding == enumCurrentLanding.Right)
		{
			Physics.gravity = new Vector3 (Gravity, 0, 0);
		}
	}

	public void Jump()
	{


		if (!isGameOver)
		{
			float jump=0;
			if (isRotateStart)
			{

				// A jump during a turn is refused until the player is within 4 degrees of the
				// target, so the push is not applied along the old wall's normal.
				if(Quaternion.Angle(transform.rotation,Quaternion.Euler (RotateTO))>4)
				{
					return;
				}
			}

			if (PlayerPrefs.GetInt ("SoundsActive", 1) == 1) {
				if (jumpVoiceSound.Count != 0) {
					GetComponent<AudioSource> ().PlayOneShot (jumpVoiceSound [UnityEngine.Random.Range (0, jumpVoiceSound.Count)]);
				}
			}
			inputs.CurrentInput = enumInputAction.none;
			// The counter is raised before the check, so the first jump uses jumpPower and the
			// second jumpPower2. A third press returns without a push, but the jump voice has
			// already played and the input has already been cleared.
			jumpCount++;
			jump = jumpPower;
			switch (jumpCount) {
				case 1:
					jump = jumpPower;
					break;
				case 2:
					jump = jumpPower2;
					break;
				default:
					return;
			
			}

			// Velocity is replaced, not added, along the floor wall's inward normal. On the left
			// wall at x = -2.3 the push is +x, back into the tunnel.
			switch (currentLanding) {
				case enumCurrentLanding.Bottom:
					{
						GetComponent<Rigidbody> ().velocity = Vector3.up * jump;
						break;
					}

				case enumCurrentLanding.Left:
					{
						GetComponent<Rigidbody> ().velocity = Vector3.right * jump;
						break;
					}
				case enumCurrentLanding.Top:
					{
						GetComponent<Rigidbody> ().velocity = Vector3.down * jump;
						break;
					}
				case enumCurrentLanding.Right:
					{
						GetComponent<Rigidbody> ().velocity = Vector3.left * jump;
						break;
					}
			}



			if (isDoubleJumpStarted)
			{

				animator.SetTrigger("IsJumpTriger");
			}
			else
			{
				animator.SetTrigger("IsJumpTriger");
			}


			// Being airborne enables the wall-skipping shortcuts in GetNextMovePos and pauses the
			// second movement branch of Update until a "Block" landing.
			isGrounded = false;
			StartCoroutine (EnableJump ());
		}
	}

	IEnumerator EnableJump()
	{

		 // jumpJustStarted stays true for about 0.05 seconds after each jump.
		 jumpJustStarted = true;	

		yield return new WaitForSeconds (0.05f);
		jumpJustStarted = false;

	}


	/// <summary>
	/// Reports the item's CoinsGain through EventDelegateS and stops its particle systems. If the
	/// item has a SoGood group whose Coins list is all null, it plays a SoGoodClip and returns
	/// early. Otherwise it plays a random ClipList entry, or the single Clip when that list is
	/// empty. The item's GameObject is destroyed on both paths.
	/// </summary>
	public void HandelCoinCollistion(Items its)
	{
		EventDelegateS.ItemCollected (its.CoinsGain);
		ParticleSystem[] pss = its.GetComponentsInChildren<ParticleSystem> ();

		if (its.GetComponent<ParticleSystem> ()) {
			its.GetComponent<ParticleSystem> ().Stop ();
		}

		foreach (var item in pss) {
			item.Stop ();
		}

		if (its.GetComponent<SoGood> ()) {
			SoGood so = its.GetComponent<SoGood> ();
			// Counts the null entries in Coins; with 4 entries all null, coun is 4, which equals
			// Coins.Count, so the group sound plays.
			int coun = so.Coins.FindAll (m => m== null).Count;
			if (coun == so.Coins.Count) {

				if (PlayerPrefs.GetInt ("SoundsActive", 1) == 1) {
					// SoGoodClip is indexed without a count check, so it must hold at least one
					// clip whenever sound is on.
					GetComponent<AudioSource> ().PlayOneShot (so.SoGoodClip [UnityEngine.Random.Range (0, so.SoGoodClip.Count)]);
				}
				Destroy (its.gameObject);
				return;
			}
		}
		if(its.ClipList.Count!=0)
		{
			if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
			{
				GetComponent<AudioSource>().PlayOneShot(its.ClipList [UnityEngine.Random.Range (0, its.ClipList.Count)]);
			}
		}else if(its.Clip!=null)
		{
			if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
			{
				GetComponent<AudioSource>().PlayOneShot(its.Clip);
			}
		}


		Destroy (its.gameObject);
	}


	public void FinishWin()
	{
		
		gameObject.SetActive (false);

		LevelCompleted.success = true;

		Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);

	}

	/// <summary>
	/// Runs on the onGameLoss event: it plays a die sound and hides the shadow. After 1.8 seconds
	/// it spawns the shared "Win" result object with success set to false.
	/// </summary>
	public IEnumerator GameLoss()
	{
		

		if(PlayerPrefs.GetInt("SoundsActive", 1)==1)
			{
				if (DieSound.Count != 0) {
					GetComponent<AudioSource> ().PlayOneShot (DieSound [UnityEngine.Random.Range (0, DieSound.Count)]);
				}
			}
		Shadow.SetActive (false);
		yield return new WaitForSeconds (1.8f);
		LevelCompleted.success = false;

		Instantiate(ReferenceObject.Instance._refObjets.Find(m=>m.RefName=="Win").Obj);

	}


	public void StartDelayStater()
	{
		StartCoroutine (WinWithDelay ());
	}
	/// <summary>
	/// Started when the glass breaks; together with WinWithDelay2 the scoring waits 2.2 + 0.2 = 2.4
	/// seconds.
	/// </summary>
	IEnumerator WinWithDelay()
	{


		yield return new WaitForSeconds (2.2f);
		StartCoroutine (WinWithDelay2 (0.2f));
	}
	/// <summary>
	/// Adds a bonus by DamonCount to GUIEvents' total: 1 gives +10000, 2 gives +20000, 3 or more
	/// gives +25000, and 0 gives none. For example, 4200 points with a count of 2 scores 24200. The
	/// stars written to LevelCompleted are DamonCount itself, which the Win trigger capped at 3.
	/// </summary>
	public IEnumerator WinWithDelay2(float t = 1)
	{
	
		yield return new WaitForSeconds (t);
		int totalScore = GUIEvents.instance.totalPoints;
		int star = 0;
		if (DamonCount == 1)
		{
			totalScore = totalScore + 10000;
			star = 1;
		}
		if (DamonCount == 2)
		{
			totalScore = totalScore + 20000;
			star = 2;
		}
		if (DamonCount >= 3)
		{
			totalScore = totalScore + 25000;
			star = 3;
		}
		LevelCompleted.score = totalScore;
		LevelCompleted.stars = DamonCount;
		Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);

	}


	// Check for Camera move

	public IEnumerator CheckCamDistance()
	{
		yield return new WaitForSeconds (0.5f);
		// Stores the player's x minus the main camera's z after a 0.5 second delay, then sets
		// checkForCam.
		camDistance = transform.position.x - mainCam.transform.position.z;
		checkForCam = true;

	}
	bool checkForCam;

	public void UpdateSpeed()
	{
		// Animator speed follows the stage speed: a running speed of 15 with SpeedFactor 10 gives
		// 1.5.
		float animationSpeed = (1F / SpeedFactor) * MoveStage.Instance.CurrentRunningSpeed;
		animator.speed = animationSpeed;

	}
}
