using UnityEngine;
using System.Collections;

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

	/// <summary>
	/// Finds the scene's parts: the runner "Player" with its item visuals and effects, the main
	/// camera (its AudioSource is the background music) and the chaser "Fulisa".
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
	}

	/// <summary>
	/// Instantiates the prefab view path/name under parent, at that local position and rotation.
	/// </summary>
	public GameObject LoadPrefab(Transform parent, Vector3 position, Vector3 rotation, string name, string path)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load(path + "/" + name));
		obj.transform.SetParent(parent, false);
		obj.transform.localPosition = position;
		obj.transform.localRotation = Quaternion.Euler(rotation);
		return obj;
	}

	public IEnumerator ReplayGame()
	{
		yield break;
	}

	public IEnumerator ReplayGameAndBegin()
	{
		yield break;
	}

	public IEnumerator ResetDis()
	{
		yield break;
	}

	public void RestTask()
	{
	}

	public void TweenMainCamera()
	{
	}
}
