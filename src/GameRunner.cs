using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the runner: its forward run, lane changes, jumps and rolls from swipes, gravity down to the
/// road, the character's build and clips, and the start and reset of a run.
/// </summary>
public class GameRunner : MonoBehaviour
{
	public enum PlayerState
	{
		run = 0,
		stand,
		roll,
		die,
		fly,
		flyDown,
		fastDown,
		fastDownRoll,
		spring,
		accelerate,
		jump,
		jumpSecond,
		jumploop,
	}

	public enum PlayerPostionState
	{
		Left,
		Center,
		Right,
	}

	public static GameRunner gameRunner;
	public static CharacterController characterController;
	public static PlayerState playerState;
	public static PlayerPostionState playerPostionState;
	public static AnimationManager animationManager;
	public static CharacterGenerator generator;
	public static FllowChacater fllowChacater;

	public static GameObject MainCamera;
	public static GameObject Fulisa;
	public static GameObject chacaterSelf;
	public static GameObject clone_chacater;
	public static GameObject motor;
	public static GameObject gun;
	public static GameObject xie;
	public static GameObject big_jump;
	public static GameObject hitcar;
	public static GameObject eat_daojusmoke;
	public static GameObject banjiao;
	public static GameObject eatCore;

	public static float player_speed;
	public static float playerRushSpeed;
	public static float cameraRushDistance;
	public static float cameraFlowDelayTime;
	public static float cameraJumpDelayTime;

	public static bool isFinishMove;
	public static bool rushLift;
	public static bool rushRight;
	public static bool usingLatestConfig;
	public static bool newCharacterRequested;

	public GameObject fly;
	public int player_Speed_Out;
	public Vector3 fulisaStartPos;
	public Quaternion fulisaStartRoat;
	public TweenPosition tweenPoation;
	public GameObject character;
	public AudioSource bkSound;

	// The run's speed starts at 10 and grows by 1 every 600 (ten map segments) up to 12.
	private const int baseSpeed = 10;
	private const int topSpeed = 12;
	private const float speedUpDistance = 600;
	// How fast player_speed climbs back after a bump, per second.
	private const float speedRecover = 100;
	private const float gravity = 25;
	private const float jumpSpeed = 8;
	private const float shoesJumpSpeed = 11;
	private const float fastDownSpeed = 20;
	private const float rollTime = 0.8f;
	private const float cameraIntroTime = 1.5f;
	// Shorter moves are taps.
	private const float swipeDistance = 30;

	private Vector3 startPosition;
	private Vector3 cameraStartPos;
	private GameObject chacater;
	private Swipe swipe = new Swipe();
	private float verticalSpeed;
	private float rollEnd;
	private float lastHeight;
	private bool springRose;

	/// <summary>
	/// Finds the scene's parts: the runner "Player" with its item visuals and effects, the main
	/// camera (its AudioSource is the background music) and the chaser "Fulisa". The character is
	/// built on the first frame.
	/// </summary>
	void Awake()
	{
		gameRunner = this;
		animationManager = new AnimationManager();
		generator = new CharacterGenerator();

		GameObject player = GameObject.Find("Player");
		characterController = player.GetComponent<CharacterController>();
		chacaterSelf = player;
		tweenPoation = player.GetComponent<TweenPosition>();
		character = player.transform.FindChild("CharacterInit").gameObject;
		clone_chacater = character.transform.FindChild("chacater").gameObject;
		fly = player.transform.FindChild("fly").gameObject;
		gun = player.transform.FindChild("gun").gameObject;
		motor = player.transform.FindChild("motor").gameObject;
		xie = player.transform.FindChild("xie").gameObject;
		big_jump = player.transform.FindChild("big_jump").gameObject;
		hitcar = player.transform.FindChild("hitcar").gameObject;
		eatCore = player.transform.FindChild("eatCore").gameObject;
		eat_daojusmoke = player.transform.FindChild("eat_daojusmoke").gameObject;
		banjiao = player.transform.FindChild("banjiao").gameObject;

		MainCamera = GameObject.Find("Main Camera");
		bkSound = MainCamera.GetComponent<AudioSource>();

		Fulisa = GameObject.Find("Fulisa");
		fllowChacater = Fulisa.GetComponent<FllowChacater>();
		fulisaStartPos = Fulisa.transform.position;
		fulisaStartRoat = Fulisa.transform.rotation;

		startPosition = player.transform.position;
		cameraStartPos = MainCamera.transform.position;
		player_Speed_Out = baseSpeed;
		playerRushSpeed = GameAttribute.GetMe().PlayerRushSpeed;
		cameraRushDistance = 2;
		cameraFlowDelayTime = 0.1f;
		cameraJumpDelayTime = 0.05f;
		playerPostionState = PlayerPostionState.Center;
		isFinishMove = true;
		playerState = PlayerState.stand;
		animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.Stand);
		usingLatestConfig = false;
		newCharacterRequested = true;
	}

	void Update()
	{
		if (!usingLatestConfig)
		{
			BuildCharacter();
		}
		if (GameAttribute.GetMe().isPlaying)
		{
			ReadTouches();
			Move();
		}
		if (playerState == PlayerState.die)
		{
			GameAttribute.GetMe().isDied = true;
		}
		if (animationManager.animationState != null)
		{
			animationManager.animationState();
		}
	}

	/// <summary>
	/// A new character replaces the old one under CharacterInit/chacater; otherwise only its parts
	/// follow the generator's config.
	/// </summary>
	void BuildCharacter()
	{
		usingLatestConfig = true;
		if (newCharacterRequested || chacater == null)
		{
			if (chacater != null)
			{
				Destroy(chacater);
			}
			chacater = generator.Generate();
			chacater.transform.SetParent(clone_chacater.transform, false);
			newCharacterRequested = false;
		}
		else
		{
			generator.Generate(chacater);
		}
		animationManager.animation = chacater.GetComponent<Animation>();
	}

	/// <summary>
	/// A touch that ends near where it began is a tap for GameUIManager.OnfingerTap (two make the
	/// board); a longer one is a swipe along its main axis.
	/// </summary>
	void ReadTouches()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				swipe.start = touch.position;
				swipe.startTime = Time.time;
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				swipe.end = touch.position;
				swipe.endTime = Time.time;
				Vector3 delta = swipe.end - swipe.start;
				if (delta.magnitude < swipeDistance)
				{
					GameUIManager.uiManager.SendMessage("OnfingerTap");
				}
				else if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				{
					ChangeLane(delta.x > 0);
				}
				else if (delta.y > 0)
				{
					Jump();
				}
				else
				{
					Down();
				}
			}
		}
	}

	/// <summary>
	/// One lane over, none past the edges. rushLift and rushRight are set as the bumps set them:
	/// rushLift while moving right, rushRight while moving left.
	/// </summary>
	void ChangeLane(bool right)
	{
		if (playerState == PlayerState.die)
			return;
		if (right && playerPostionState != PlayerPostionState.Right)
		{
			playerPostionState = playerPostionState == PlayerPostionState.Left ? PlayerPostionState.Center : PlayerPostionState.Right;
		}
		else if (!right && playerPostionState != PlayerPostionState.Left)
		{
			playerPostionState = playerPostionState == PlayerPostionState.Right ? PlayerPostionState.Center : PlayerPostionState.Left;
		}
		else
		{
			return;
		}
		isFinishMove = false;
		rushLift = right;
		rushRight = !right;
		playerRushSpeed = GameAttribute.GetMe().PlayerRushSpeed;
	}

	/// <summary>
	/// From the road a jump, higher with the shoes on; in the first jump's air the second jump.
	/// </summary>
	void Jump()
	{
		if (playerState == PlayerState.roll || playerState == PlayerState.fastDownRoll)
		{
			GameAttribute.GetMe().SetChacaterCotrler(false);
		}
		if (playerState == PlayerState.run || playerState == PlayerState.roll || playerState == PlayerState.fastDownRoll)
		{
			playerState = PlayerState.jump;
			animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.Jump);
		}
		else if (playerState == PlayerState.jump)
		{
			playerState = PlayerState.jumpSecond;
			animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.JumpSecond);
		}
		else
		{
			return;
		}
		ItemType item = PlayerData.GetMe().Item_Type;
		bool shoes = item == ItemType.XIE || item == ItemType.GUNANDXIE || item == ItemType.MOTORANDXIE || item == ItemType.GUNANDMOTORANDXIE;
		verticalSpeed = shoes ? shoesJumpSpeed : jumpSpeed;
		PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.JUMP);
	}

	/// <summary>
	/// On the road a roll under the small collider; in a jump a fast drop that rolls on landing.
	/// </summary>
	void Down()
	{
		if (playerState == PlayerState.run)
		{
			Roll(PlayerState.roll);
		}
		else if (playerState == PlayerState.jump || playerState == PlayerState.jumpSecond)
		{
			playerState = PlayerState.fastDown;
			verticalSpeed = -fastDownSpeed;
		}
	}

	void Roll(PlayerState state)
	{
		playerState = state;
		rollEnd = Time.time + rollTime;
		GameAttribute.GetMe().SetChacaterCotrler(true);
		animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.Roll);
		PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.ROLL);
	}

	/// <summary>
	/// One frame of the run: the speed, the lane, gravity (the items lift the runner themselves)
	/// and the road's contact, which ColliderManager turns into the run state.
	/// </summary>
	void Move()
	{
		float dt = Time.deltaTime;
		Transform runner = characterController.transform;
		if (!GameAttribute.GetMe().isSetPlayerSpeed)
		{
			player_Speed_Out = (int)Mathf.Clamp(baseSpeed + (int)((runner.position.z - startPosition.z) / speedUpDistance), baseSpeed, topSpeed);
		}
		player_speed = Mathf.MoveTowards(player_speed, player_Speed_Out, speedRecover * dt);

		float laneX = playerPostionState == PlayerPostionState.Left ? -cameraRushDistance : playerPostionState == PlayerPostionState.Right ? cameraRushDistance : 0;
		float x = Mathf.MoveTowards(runner.position.x, laneX, playerRushSpeed * dt);
		if (!isFinishMove && x == laneX)
		{
			isFinishMove = true;
			rushLift = false;
			rushRight = false;
		}

		// The spring's lift ends at its top; from there the runner falls as after a flight.
		if (playerState == PlayerState.spring && runner.position.y > lastHeight)
		{
			springRose = true;
		}
		else if (playerState == PlayerState.spring && springRose)
		{
			springRose = false;
			GameAttribute.GetMe().SetPlayerSpeed(9, false);
			playerState = PlayerState.flyDown;
			animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.FlyDown);
		}
		if (playerState == PlayerState.fly || playerState == PlayerState.accelerate || playerState == PlayerState.spring)
		{
			verticalSpeed = 0;
		}
		else
		{
			verticalSpeed -= gravity * dt;
		}

		PlayerState before = playerState;
		// A bump may drop the speed below 0: the runner stalls until it has climbed back.
		characterController.Move(new Vector3(x - runner.position.x, verticalSpeed * dt, (player_speed > 0 ? player_speed : 0) * dt));
		if (characterController.isGrounded)
		{
			verticalSpeed = 0;
			if (playerState == PlayerState.fastDown)
			{
				Roll(PlayerState.fastDownRoll);
			}
		}
		if ((playerState == PlayerState.roll || playerState == PlayerState.fastDownRoll) && Time.time >= rollEnd)
		{
			GameAttribute.GetMe().SetChacaterCotrler(false);
			playerState = PlayerState.run;
		}
		if (playerState == PlayerState.run && before != PlayerState.run)
		{
			animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.Run);
		}
		lastHeight = runner.position.y;
	}

	/// <summary>
	/// Instantiates the prefab view path/name under parent, at that local position and rotation,
	/// named as the view (ColliderManager finds the camera's "fly" by that name).
	/// </summary>
	public GameObject LoadPrefab(Transform parent, Vector3 position, Vector3 rotation, string name, string path)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load(path + "/" + name));
		obj.name = name;
		obj.transform.SetParent(parent, false);
		obj.transform.localPosition = position;
		obj.transform.localRotation = Quaternion.Euler(rotation);
		return obj;
	}

	/// <summary>
	/// Puts runner, character, chaser, camera, items, speed and map back for a new run. A relive
	/// (isReplayGame, which ReSetMap uses up) keeps score and distance and runs on at once;
	/// otherwise the run's own tasks start over.
	/// </summary>
	public IEnumerator ReplayGame()
	{
		bool relive = GameAttribute.GetMe().isReplayGame;
		// ReSetMap keeps score and distance while isRelive is set; a new run starts them over.
		GameAttribute.GetMe().isRelive = relive;
		tweenPoation.enabled = false;
		characterController.enabled = true;
		characterController.transform.position = startPosition;
		chacater.transform.localPosition = Vector3.zero;
		chacater.transform.localRotation = Quaternion.identity;
		playerPostionState = PlayerPostionState.Center;
		isFinishMove = true;
		rushLift = false;
		rushRight = false;
		verticalSpeed = 0;
		MainCamera.transform.position = cameraStartPos;
		fllowChacater.ResetPos();
		GameAttribute.GetMe().HitCar = false;
		GameAttribute.GetMe().colliderCount = 0;
		GameAttribute.GetMe().isSetPlayerSpeed = false;
		// The item bars end on their next frame and take their visuals away.
		ColliderManager.colliderManager.SetEffectStop();
		player_Speed_Out = baseSpeed;
		yield return StartCoroutine(MapManager.mapManger.ReSetMap());
		if (relive)
		{
			yield return StartCoroutine(ResetDis());
		}
		else
		{
			RestTask();
		}
	}

	/// <summary>
	/// The reset, with the runner set to run as the intro of the next run begins.
	/// </summary>
	public IEnumerator ReplayGameAndBegin()
	{
		yield return StartCoroutine(ReplayGame());
		playerState = PlayerState.run;
		animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.Run);
	}

	/// <summary>
	/// Starts the run where the runner stands: the score counts from here.
	/// </summary>
	public IEnumerator ResetDis()
	{
		InternalGameTask.player_begin_distence = (int)characterController.transform.position.z;
		GameAttribute.GetMe().isDied = false;
		player_speed = player_Speed_Out;
		playerState = PlayerState.run;
		animationManager.animationState = new AnimationManager.AnimationHandle(animationManager.Run);
		FllowChacater.isPlay = true;
		GameAttribute.GetMe().isPlaying = true;
		yield return 0;
	}

	/// <summary>
	/// The current group's child tasks to be done within one run start over, and so does the run's
	/// time (RUN_TIME, TIME_OF_DIE).
	/// </summary>
	public void RestTask()
	{
		PlayerData.GetMe().time = 0;
		foreach (ChildTask child in GameTaskManager.GetMe().GetFirstTask().ChildTask_List)
		{
			PlayerDataTask task = PlayerData.GetMe().GetPlayerDataTask(child.ID);
			if (child.IsOnceTime == "1" && task.TaskState == TASKSTATE.UNCOMPLETED)
			{
				task.TaskCompliedNumber = 0;
			}
		}
	}

	/// <summary>
	/// The camera's intro (its Animator); at its end FllowTarget.GameStart starts the run, as the
	/// intro's animation event does.
	/// </summary>
	public void TweenMainCamera()
	{
		MainCamera.GetComponent<Animator>().enabled = true;
		Invoke("CameraIntroEnd", cameraIntroTime);
	}

	void CameraIntroEnd()
	{
		MainCamera.GetComponent<FllowTarget>().GameStart();
	}
}
