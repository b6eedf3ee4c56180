/*
 * Global game settings and per-run flags, held in one instance that GetMe returns and many classes
 * read or change. It stores the RC4 key and the Android asset path used for loading bundles. It
 * also holds the player's normal and rolling collider sizes and speed constants. Helpers apply the
 * collider size, swap the player speed in and out, and clear the score.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;

public class GameAttribute
{
	/// <summary>
	/// Per-frame scroll amount.
	/// </summary>
	public float speed=0.01f;//卷动速度
    public bool isBeginTurn;
	public bool isStartFly;
	
	public int colliderCount;
    public int Temp_PlayerSpeed;//提供给比赛地图设置人物速度的暂时变量
    public bool isSetPlayerSpeed;//设置或重置人物的跑步速度
	public Dictionary<string,MapDownLoad> maps = new Dictionary<string, MapDownLoad>();	
	public bool isMute;
    /// <summary>
    /// Set to false after a boss fight to force the motorbike.
    /// </summary>
    public bool isEnableUseMotor = true;//在Boss战过后强制玩家骑摩托
	public bool isGoShopping;
	public TUTORIAL tutrial;
	public Vector3 turial_pos;
	public bool isPlaying;
	public bool HitCar;	
    public bool isSaniao;
    public bool isTutorialTween; 

    public Vector3 PlayerPos_CarRun;//收集道具时，人物的位置
    public Vector3 FixPos_CarRun;
    public float CarRun_speed;//增加速度的

    public bool isSecondJump;
    public bool isFindLongZhu;
    public bool isReplayGame;
    public bool isBigCapsule;
    public bool isRelive;
    public bool isCountDown;
	public bool gameComplied;
	public int Score;
	public int FreeScore = 50000;

    public float characterController_radius = 0.32f;
    public float characterController_height = 1f;
    public Vector3 characterController_center = new Vector3(0, 0.46f, 0);

    public float characterController_radius_roll = 0.14f;
    public float characterController_height_roll = 0.5f;
    public Vector3 characterController_center_roll = new Vector3(0, 0.2f, 0);

	/// <summary>
	/// Readonly speed values fixed when the instance is built.
	/// </summary>
	public readonly float PlayerSpeed=4;
	public readonly float PlayerAccelerate=3;
    public readonly float SpringSpeed = 8; 
    public float PlayerRushSpeed = 10;//冲刺

    public float speed_01 = 0.1f;

    /// <summary>
    /// Fixed once, when the instance is created, from Application.dataPath.
    /// </summary>
    public string playerDataFilePath = Application.dataPath+"/XML/PlayerData.xml";
    public bool isDied;


	public List<AnimationSet> jump;
	public List<string> gunJump;
    public List<string> stand;
	public int randomIndex;
	public int randomgunJumpIndex;





    public string FilePath
    {
        get
        {
            // Builds a jar:file URL into the assets folder inside the Android package at
            // Application.dataPath.
            return "jar:file://" + Application.dataPath + "!/assets/";
        }
    }

	/// <summary>
	/// Created when the class is first used; the constructor also assigns this field.
	/// </summary>
	static GameAttribute gameAttribute = new GameAttribute();
	
	public AndroidMessage GetAndroidMessage()
	{
		return GameObject.Find("AndroidMessage").GetComponent<AndroidMessage>();
	}
	
	/// <summary>
	/// Key passed to DESEncrypt.RC4 when decrypting bundles.
	/// </summary>
	public string Key;
	public string ClassName;
	/// <summary>
	/// Private, so GetMe's static instance is the only one.
	/// </summary>
	private GameAttribute()
	{
		Score=0;
		jump = new List<AnimationSet>();
	    gunJump= new List<string>();
        stand = new List<string>();
		gameAttribute=this;
        isReplayGame = false;
        isDied = false;
		isPlaying=false;
        isFindLongZhu = true;
        isRelive = false;
		HitCar=false;
        isSaniao = false;
        tutrial = TUTORIAL.NULL;

	}
	
	public static GameAttribute GetMe()
	{
		return gameAttribute;
	}


    /// <summary>
    /// Rolling shrinks the player's collider from radius 0.32, height 1 and center y 0.46 to 0.14,
    /// 0.5 and 0.2.
    /// </summary>
    public void SetChacaterCotrler(bool isRoll)
    {
        if (isRoll)
        {
            GameRunner.characterController.center = characterController_center_roll;
            GameRunner.characterController.radius = characterController_radius_roll;
            GameRunner.characterController.height = characterController_height_roll;
        }
        else
        {
            GameRunner.characterController.center = characterController_center;
            GameRunner.characterController.radius = characterController_radius;
            GameRunner.characterController.height = characterController_height;

        }
    }
    /// <summary>
    /// Saves the current speed before overriding it. Two overrides without a reset lose the
    /// original: base 4, set 6 (saves 4), set 8 (saves 6), reset gives 6.
    /// </summary>
    public void SetPlayerSpeed(int speed, bool isSet)
    {
        this.isSetPlayerSpeed = isSet;
        if (isSet)
        {
            this.Temp_PlayerSpeed = GameRunner.gameRunner.player_Speed_Out;
            GameRunner.gameRunner.player_Speed_Out = speed;
        }
        else
            GameRunner.gameRunner.player_Speed_Out = this.Temp_PlayerSpeed;
    }

    public void SetGameFog(bool isFog)
    { 
    }
	public void UpdataScore()
	{
	}
	
	/// <summary>
	/// Clears only Score; every other flag keeps its value.
	/// </summary>
	public void Reset()
	{
		Score=0;
	}
}
