/*
 * Camera controller that follows the player's transform with smoothed movement, chosen by lane and
 * by player state. Lane changes ease x toward 0 or ±cameraRushDistance. Jumping and falling decide
 * whether y follows or only z does. Shake coroutines stop normal following by clearing
 * GameAttribute.isPlaying, then run the catch sequence. Other methods tween the player into or
 * below the camera for flying deaths, and GameStart hands control from the Animator to this
 * script.
 */
using UnityEngine;
using System.Collections;

public class FllowTarget : MonoBehaviour {

	public Transform character;
	public float x;
	public float y;
	public float z;
	
	public float shakeTime;
	public float increment_x;
	public float increment_y;
	public float increment_z;

	private Vector3 posCamera;
	private Vector3 angleCam;
	
	/// <summary>
	/// Looked up by object name in Awake, so an object named GameUIManager must exist then.
	/// </summary>
	private GameUIManager uiManager;
	
	float smoothTime = 0.1f;
	private Vector3 cameraVelocity = Vector3.zero;

	void Awake()
	{
		shakeTime = 0.15f;
		increment_x = 0.02f;
		increment_y = 0.02f;
		increment_z = 0.2f;
		
		uiManager = GameObject.Find("GameUIManager").GetComponent<GameUIManager>();
	} 
	
	void Update()
	{
		// Clearing isPlaying, as the shakes do, freezes all following below.
		if(!GameAttribute.GetMe().gameComplied||!GameAttribute.GetMe().isPlaying)
			return;
		
		//换道设置camera的位置
		if(GameRunner.isFinishMove)
		{
			if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Center)
			{
				// Covers 10% of the remaining gap each frame: from x=0 toward 1.5 it reaches 0.15,
				// then 0.285.
				transform.position=Vector3.Lerp(transform.position,new Vector3(0,transform.position.y,transform.position.z),0.1f);	
			}   
			else if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Right)  
			{      
				transform.position=Vector3.Lerp(transform.position,new Vector3(GameRunner.cameraRushDistance,transform.position.y,transform.position.z),0.1f);	        
			}else if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Left)   
			{             
				transform.position=Vector3.Lerp(transform.position,new Vector3(-GameRunner.cameraRushDistance,transform.position.y,transform.position.z),0.1f);	        
			}
		}

		// In a jump, y follows only when the camera is more than y above the player; otherwise
		// only z does.
		if(GameRunner.playerState == GameRunner.PlayerState.jump || GameRunner.playerState == GameRunner.PlayerState.jumpSecond)
		{
			// With any XIE item the camera follows y in both cases: with the usual delay when too
			// high, else with a slower 0.5 s.
			if (PlayerData.GetMe().Item_Type == ItemType.XIE || PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE || PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE || PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE)
			{
				if(transform.localPosition.y - character.position.y > y)
				{
					transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x,character.position.y + y, character.position.z + z), ref cameraVelocity, GameRunner.cameraFlowDelayTime);	
				}else
				{
					transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, character.position.y + y, character.position.z + z), ref cameraVelocity, 0.5f);
				}
				// A second SmoothDamp in the same frame, on z only; both calls share
				// cameraVelocity.
				transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, transform.position.y, character.position.z + z), ref cameraVelocity, GameRunner.cameraFlowDelayTime);
			}
			else
			{
				if(transform.localPosition.y - character.position.y > y)
				{
					transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x,character.position.y + y, character.position.z + z), ref cameraVelocity, GameRunner.cameraFlowDelayTime);	
				}
				else
				{
					transform.position=Vector3.SmoothDamp(transform.position,new Vector3(transform.position.x,transform.position.y,character.position.z+z), ref cameraVelocity, GameRunner.cameraFlowDelayTime); 
				}
			}
		}
		else
		{
			// A fast drop with the camera too high pulls y down using cameraJumpDelayTime and
			// skips the rest.
			if(GameRunner.playerState == GameRunner.PlayerState.fastDown)
			{
				//用y轴控制
				if(transform.localPosition.y - character.position.y > y)
				{
					transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, character.position.y + y, character.position.z + z), ref cameraVelocity, GameRunner.cameraJumpDelayTime);
					return;
				}
				
				
			}
			
			//下降或跳跃到最低点
			if(transform.localPosition.y - character.position.y < y)
			{
				//如果是移动中出现跳跃，跳跃到最低点时，y轴比人物小，x还是在左右走
				if(GameRunner.playerState == GameRunner.PlayerState.jump || 
				   GameRunner.playerState == GameRunner.PlayerState.fastDown)
				{
					// Otherwise the frame falls through to a full follow with x offset, y and z.
					transform.position=Vector3.SmoothDamp(transform.position,new Vector3(transform.position.x,transform.position.y,character.position.z+z), ref cameraVelocity, GameRunner.cameraFlowDelayTime); 
					return;
				}
			}
			//其他情况像道具状态或跳起，落下等，用Y 和Z轴控制
			transform.position=Vector3.SmoothDamp(transform.position,new Vector3(transform.position.x + x ,character.position.y+y,character.position.z+z), ref cameraVelocity, GameRunner.cameraFlowDelayTime); 
		}	

	}
	
	/// <summary>
	/// Runs the shake with the given ranges.
	/// </summary>
	public void ActiveShake(float increment_x,float increment_y,float increment_z)
	{
		StartCoroutine(ShakeCamera(increment_x,increment_y,increment_z));
	}


	public void ActiveShakeFlying(float increment_x,float increment_y,float increment_z)
	{
		StartCoroutine(ShakeCameraFlying(increment_x,increment_y,increment_z));
	}
	
	public void SetPlayerFlying()
	{		
		// Stops Update's following while the tween carries the player toward the camera.
		GameAttribute.GetMe().isPlaying = false;
        TweenPosition tp;
        if (GameRunner.characterController.gameObject.GetComponent<TweenPosition>() != null)
        {
            tp = GameRunner.characterController.gameObject.GetComponent<TweenPosition>();
        }
        else
        {
            tp = GameRunner.characterController.gameObject.AddComponent<TweenPosition>();
        }
		// Reuses the player's TweenPosition if there is one, so at most one is added.
		tp.from=GameRunner.characterController.transform.position;
		// Ends 0.3 below and 0.2 in front of the camera over 0.6 s.
		tp.to=new Vector3(GameRunner.MainCamera.transform.position.x,GameRunner.MainCamera.transform.position.y-0.3f,GameRunner.MainCamera.transform.position.z + 0.2f);
		tp.duration=0.6f;
		tp.enabled=true;
		tp.ResetToBeginning();
        
		// Switches the player's animation handler to DieFlying and sets the state to die.
		GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle(GameRunner.animationManager.DieFlying);	
		GameRunner.playerState = GameRunner.PlayerState.die;
	}
	
	public IEnumerator SetPlayerFlyingDown()
	{		
        TweenPosition tweenpos;
        if (GameRunner.characterController.gameObject.GetComponent<TweenPosition>() != null)
        {
            tweenpos = GameRunner.characterController.gameObject.GetComponent<TweenPosition>();
        }
        else
        {
            tweenpos= GameRunner.characterController.gameObject.AddComponent<TweenPosition>();
        }

        yield return new WaitForSeconds(0.3f);
		// The start point is read after the 0.3 s wait, so it reflects where the player is then.
		tweenpos.from=GameRunner.characterController.transform.position;
		tweenpos.to= new Vector3(GameRunner.characterController.transform.position.x,GameRunner.characterController.transform.position.y-2f,GameRunner.characterController.transform.position.z);
		tweenpos.duration=1f;
		tweenpos.enabled=true;
		tweenpos.ResetToBeginning();	
        yield return new WaitForSeconds(1f);
        // Shows the countdown panel once the 1 s drop has played.
        uiManager.ShowCountDownPanel();		
	}
	
	IEnumerator ShakeCamera(float increment_x , float increment_y , float increment_z)
	{
		//在震动时设置为非运动状态，避免震动时候位置受人物改变影响
		GameAttribute.GetMe().isPlaying = false;
		
		// Saved before the shake and put back once it ends.
		posCamera = transform.localPosition;
		float count = 0;
		Vector3 pos = Vector3.zero;
		// count adds seconds, so the shake lasts shakeTime (0.15 s from Awake), not a frame count.
		while( count <= shakeTime )
		{
			count +=1 * Time.smoothDeltaTime;
            // x jitters around the current x each frame, while y and z jitter around the player
            // plus offset.
            pos.x = transform.position.x + Random.Range(-increment_x, increment_x);
            pos.y = character.position.y + y + Random.Range(-increment_y, increment_y);
			pos.z = character.position.z + z + Random.Range(-increment_z , increment_z);
            
			transform.position=pos;

			yield return 0;
		}
		transform.position = posCamera;
		posCamera.x = transform.position.x;
		posCamera.y = character.position.y + y;
		// Pulls the camera 5×z from the player, e.g. 10 units behind with z=-2.
		posCamera.z = character.position.z + 5 * z;
        transform.position = posCamera;
        // HitCar keeps the follower's Update running although isPlaying is false, and sends it
        // toward DiePosition.
        GameAttribute.GetMe().HitCar = true;
        GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.DiePosition);
		SoundManager.GetMe().PlayFulisaSound ("FuLiSa", false);
	
		//Die地面状态，等小狐狸刷新位置后再进入Die状态动作；
		yield return new WaitForSeconds(0.3f);
		// After 0.3 s the follower is placed on the player before both switch to the catch
		// animation.
		GameRunner.Fulisa.transform.localPosition = GameRunner.characterController.transform.localPosition;
		
		GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle(GameRunner.animationManager.Catch);
		FllowChacater.fllowChacater.Catch();
	}
	
	/// <summary>
	/// Same shake without the catch sequence; isPlaying stays false afterwards.
	/// </summary>
	IEnumerator ShakeCameraFlying(float increment_x , float increment_y , float increment_z)
	{
		GameAttribute.GetMe().isPlaying = false;
		
		posCamera = transform.localPosition;
		float count = 0;
		Vector3 pos = Vector3.zero;
		while( count <= shakeTime )
		{
			count +=1 * Time.smoothDeltaTime;
            pos.x = transform.position.x + Random.Range(-increment_x, increment_x);
            pos.y = character.position.y + y + Random.Range(-increment_y, increment_y);
			pos.z = character.position.z + z + Random.Range(-increment_z , increment_z);
			transform.position=pos;
			yield return 0;
		}
	}

	public void GameStart()
    {
        Quaternion qua = Quaternion.Euler(new Vector3(22, 0, 0));
        // Turns off the Animator so it no longer overrides the rotation set here.
        transform.GetComponent<Animator>().enabled = false;
        transform.localRotation = qua;
        FllowChacater.fllowChacater.Run();
        StartCoroutine(GameRunner.gameRunner.ResetDis());

    }
	
}
