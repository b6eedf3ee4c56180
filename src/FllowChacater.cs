/*
 * Drives a second character that trails the player, using smoothed movement and its own Animation
 * clips. Update runs only while isPlay, gameComplied and isPlaying or HitCar hold and no tutorial
 * is on. It then follows the player's x and z, plus y unless the player is airborne.
 * SetTargetFllowPosition sets x and y at once and lets Update step z toward the target.
 */
using System;
using Object = UnityEngine.Object;

using UnityEngine;

public class FllowChacater : MonoBehaviour
{

    public Transform character;
    public float x;
    public float y;
    public float z;
    
    public Vector3 NearPosition;
    public Vector3 FarPosition;
    public Vector3 DiePosition;
    public Vector3 tempPos;

    public float disapperTime;
    private Animation animation;
    public static FllowChacater fllowChacater;
    private Vector3 posCamera;
    private Vector3 angleCam;
    private bool isMove;
    private Vector3 cameraVelocity = Vector3.zero;

    /// <summary>
    /// Static gate for Update; nothing follows until it is set true.
    /// </summary>
    public static bool isPlay = false;


    void Awake()
    {
        fllowChacater = this;
        // Preset offsets for SetTargetFllowPosition; ResetPos starts z at -4, the same as
        // FarPosition.z.
        NearPosition = new Vector3(0, 0.1f, -0.5f);
        FarPosition = new Vector3(0, 0.1f, -4);
        DiePosition = new Vector3(0, 0f, 0f);
        disapperTime = 6;
        // Needs an Animation component with a clip named stand, or this throws.
        animation = transform.GetComponent<Animation>();
        animation.wrapMode = WrapMode.Loop;
        animation["stand"].speed = .6f;
        animation.Play("stand");

    }
    // Update is called once per frame
    void Update()
    {
        if (!isPlay)
            return;
        if (!GameAttribute.GetMe().gameComplied)
            return;

        if (PlayerData.isTutorial == 1)
            return;
        // After a car hit the pose is left untouched; otherwise it is tilted back to 25° each
        // frame.
        if (GameAttribute.GetMe().isPlaying || GameAttribute.GetMe().HitCar)
        {
            if (GameAttribute.GetMe().HitCar)
            {
            }
            else
            {
                transform.rotation = Quaternion.Euler(new Vector3(25, 0, 0));
            }
			// In these airborne or boosted states the follower keeps its own height and only
			// tracks x and z.
			if (GameRunner.playerState == GameRunner.PlayerState.jumpSecond ||GameRunner.playerState == GameRunner.PlayerState.fly ||GameRunner.playerState == GameRunner.PlayerState.flyDown ||GameRunner.playerState == GameRunner.PlayerState.spring ||GameRunner.playerState == GameRunner.PlayerState.accelerate) 
			{
				transform.position = Vector3.SmoothDamp(transform.position, new Vector3(character.localPosition.x, transform.localPosition.y, character.localPosition.z + z), ref cameraVelocity, 0.1f);
			}
			else
			{
				transform.position = Vector3.SmoothDamp(transform.position, new Vector3(character.localPosition.x,  character.localPosition.y + y, character.localPosition.z + z), ref cameraVelocity, 0.1f);
			}
            
            if (isMove)
            {
                // Steps z toward tempPos.z: from -4 toward 0 it climbs by 0.1 until it passes
                // -1.3, then by 0.07.
                if (z < tempPos.z)
                {
                    if (z < -1.3f)
                    { z += 0.1f; }
                    else
                    { z += 0.07f; }
                }
                else if (z > tempPos.z && !GameAttribute.GetMe().HitCar)
                {
                    // Moving back down is slower, 0.01 per frame, and is skipped after a car hit.
                    z -= 0.01f;
                }
                else
                {
                    // Reached when z equals the target, or after a car hit with z above it.
                    isMove = false;
                }
            }
        }

    }
     
	
	/// <summary>
	/// Only marks movement; z changes gradually in Update while x and y take the new values at
	/// once.
	/// </summary>
	public void SetTargetFllowPosition(Vector3 v)
    {
        isMove = true;
        tempPos = v;
        x = v.x;
        y = v.y;

    }
    /// <summary>
    /// Puts the follower back at GameRunner's stored start pose with offsets 0, 0.8 and -4.
    /// </summary>
    public void ResetPos()
    {
        isMove = false;
        transform.position = GameRunner.gameRunner.fulisaStartPos;
        transform.rotation = GameRunner.gameRunner.fulisaStartRoat;
        x = 0;
        y = 0.8f;
        z = -4;
    }
    public void Catch()
    {
        // Once-mode clips play a single time; the loop clips are restored by Run or Stand.
        animation.wrapMode = WrapMode.Once;
        animation["die_diao"].speed = 1;
        animation.Play("die_diao");
    }
    
    public void Run()
    {
        animation.wrapMode = WrapMode.Loop;
        animation["run"].speed = 1;
        animation.Play("run");
    }
    public void Stand()
    {
        animation.wrapMode = WrapMode.Loop;
        animation["stand"].speed = 1;
        animation.Play("stand");
    }
    
    /// <summary>
    /// Plays the run clip once rather than looping it.
    /// </summary>
    public void Dapao()
    {
        animation.wrapMode = WrapMode.Once;
        animation["run"].speed = 1;
        animation.Play("run");
    }
    public void RushLeft()
    {
        animation.wrapMode = WrapMode.Once;
        animation["rush_left"].speed = 1;
        animation.Play("rush_left");
    }
    public void RushRight()
    {
        animation.wrapMode = WrapMode.Once;
        animation["rush_right"].speed = 1;
        animation.Play("rush_right");
    }
    public void Jump()
    {
        animation.wrapMode = WrapMode.Once;
        animation["jump"].speed = 1;
        animation.Play("jump");
    }
    /// <summary>
    /// Restarts the TweenPosition on the object named Boom from its beginning, then starts the
    /// one-shot run.
    /// </summary>
    public void StartPlay()
    {
        TweenPosition tp = GameObject.Find("Boom").GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.ResetToBeginning();
        fllowChacater.Dapao();
        
    }



}
