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

	public GameObject LoadPrefab(Transform parent, Vector3 position, Vector3 rotation, string name, string path)
	{
		return null;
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
