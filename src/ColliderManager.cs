/*
 * Runs the player's collision and pickup reactions in a three-lane runner. Unity's collision
 * callbacks on the player's CharacterController sort what was touched by tag or name, then kill
 * the player, shove them one lane sideways, revive them by spending a held motor, or grant a timed
 * power-up. The combined power-up state lives in PlayerData's Item_Type: each pickup maps it to a
 * combination value, and the matching *Disappear method removes that part when a CountDown
 * coroutine ends. Timers count up each Item's Item_tiem_count and take the first inactive entry of
 * GameUIManager.progressList as their on-screen bar. Update moves the player up or down for the
 * fly, spring and accelerate states, and does nothing until GameUIManager.isLoadXml is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
 
/// <summary>
/// OnControllerColliderHit only fires on the object that owns the CharacterController, so this
/// component has to sit on the player object.
/// </summary>
public class ColliderManager : MonoBehaviour {
	/// <summary>
	/// Static handle set in Awake; if several instances exist, the last one to wake wins.
	/// </summary>
	public static ColliderManager colliderManager;
 
	/// <summary>
	/// Caches the starting spring and fly speeds from GameAttribute; flyHigh is the local y ceiling
	/// that both fly and accelerate climb to in playStateChange.
	/// </summary>
	void Awake(){
		colliderManager = this;
		flyHigh = 11.2f;
		springSpeed = GameAttribute.GetMe ().SpringSpeed;
		flySpeed = GameAttribute.GetMe ().PlayerSpeed;
		distance = 10;
	}
 
	/// <summary>
	/// Looked up by object name in Start, so a GameObject named "GameUIManager" must be in the
	/// scene before Update shows the countdown panel after a fall.
	/// </summary>
	void Start(){
		uiManager
			= GameObject.Find ("GameUIManager").GetComponent<GameUIManager> ();
	}
 
	void Update(){
		// Until the XML load flag is set, nothing runs, not even the vertical movement in
		// playStateChange.
		if(!GameUIManager.isLoadXml)
			return;
		// Vertical state movement runs every frame, even when isPlaying is false.
		playStateChange ();
		if(GameAttribute.GetMe().isPlaying){
			// Falling below y = -5 counts as death, unless the player can be revived.
			if(GameRunner.characterController.transform.position.y < -5f){
				// These four values are every Item_Type combination that contains MOTOR; the same
				// test guards the car, face and "die" deaths below.
				if(PlayerData.GetMe().Item_Type == ItemType.MOTOR ||
				   PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR ||
				   PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE ||
				   PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
					ReLive();
					return;
				}
				// Same death sequence as the collision deaths, except the player is not frozen
				// with a camera shake.
				GameRunner.playerState = GameRunner.PlayerState.die;
				GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle (GameRunner.animationManager.Dead);
				GameRunner.player_speed = 0;
				// Clearing isPlaying keeps this branch from firing again next frame while the
				// player is still below -5.
				GameAttribute.GetMe ().isPlaying = false;
				IsDieTask();
				uiManager.ShowCountDownPanel();
			}
		}
	}
 
	void FixedUpdate(){
 
	}
 
	void GameChallengeCheck(){
	}
		
	/// <summary>
	/// Spends the whole item state: Item_Type becomes NONE, so gun and shoe parts are dropped with
	/// the motor, and any typed CountDown stops on its next frame and runs its cleanup. It then
	/// starts GameRunner.ReplayGame and restores the run animation and collider shape. Center y
	/// 0.58 with height 1.14 puts the capsule bottom 0.01 above the transform origin (0.58 -
	/// 1.14/2).
	/// </summary>
	public void ReLive(){
		GameAttribute.GetMe ().isRelive = true;
		GameAttribute.GetMe ().isPlaying = true;
		GameAttribute.GetMe ().isReplayGame = true;
		PlayerData.GetMe ().Item_Type = ItemType.NONE;
		RePlay ();
		GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle (GameRunner.animationManager.Run);
		GameRunner.playerState = GameRunner.PlayerState.run;
		GameRunner.characterController.center = new Vector3(0f,0.58f,0f);
		GameRunner.characterController.radius = 0.35f;
		GameRunner.characterController.height = 1.14f;
	}
 
	/// <summary>
	/// The coroutine is started on this component, so it stops if this object is disabled or
	/// destroyed.
	/// </summary>
	void RePlay(){
		StartCoroutine (GameObject.Find ("GameRunner").GetComponent<GameRunner> ().ReplayGame ());
	}
 
	/// <summary>
	/// Counts side hits in GameAttribute.colliderCount. The first hit only increments;
	/// FulisaDisappear sets the count back to 0 after disapperTime. A second hit before that stops
	/// the player, waits 0.3 s and plays the death. Example: a hit at t = 0 gives count 1; another
	/// at t = 1, inside the window, gives count 2 and the death at t = 1.3.
	/// </summary>
	IEnumerator SetColliderCount(){
		GameAttribute.GetMe ().colliderCount++;
		if(GameAttribute.GetMe ().colliderCount > 1){
			GameRunner.player_speed =0;
			yield return new WaitForSeconds(0.3f);
			GameAttribute.GetMe ().colliderCount = 0;
			GameRunner.playerState = GameRunner.PlayerState.die;
			GameRunner.animationManager.animationState = new
				AnimationManager.AnimationHandle (GameRunner.animationManager.Dead);
			GameRunner.MainCamera.GetComponent<FllowTarget>().ActiveShake(
				GameRunner.MainCamera.GetComponent<FllowTarget>().increment_x,
				GameRunner.MainCamera.GetComponent<FllowTarget>().increment_y,
				GameRunner.MainCamera.GetComponent<FllowTarget>().increment_z);
			GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.DiePosition);
		}
	}
 
	/// <summary>
	/// In the tutorial a fatal hit is not a death: the player is tweened back to turial_pos, the
	/// spot recorded by the last tutorial marker passed in OnTriggerEnter.
	/// </summary>
	void TurialCollider(){
		GameAttribute.GetMe().isTutorialTween = true;
		GameRunner.gameRunner.tweenPoation.from = GameRunner.characterController.transform.position;
		GameRunner.gameRunner.tweenPoation.to = GameAttribute.GetMe().turial_pos;
		GameRunner.gameRunner.tweenPoation.enabled = true;
		// from and to are set first, so the restarted tween runs from the player's current
		// position.
		GameRunner.gameRunner.tweenPoation.ResetToBeginning();
	}
 
	/// <summary>
	/// The double-click hints go at once; the completion text set just before this coroutine starts
	/// stays readable for 3 seconds.
	/// </summary>
	IEnumerator SetTuialTextDisable(){
		GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(false);
		GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(false);
		yield return new WaitForSeconds(3f);
		GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(false);
	}
	//碰撞检测
	void OnControllerColliderHit(ControllerColliderHit hit){
 
		// Touching ground returns the player to run only from states not in this list, and only
		// after the lane change has finished, so ground contact does not end a roll, jump, flight
		// or spring.
		if(hit.gameObject.tag == "road" || hit.gameObject.tag == "flyroad"){
			if(GameRunner.playerState != GameRunner.PlayerState.roll &&
				GameRunner.playerState != GameRunner.PlayerState.die &&
				GameRunner.playerState != GameRunner.PlayerState.fly &&
				GameRunner.playerState != GameRunner.PlayerState.fastDown &&
				GameRunner.playerState != GameRunner.PlayerState.fastDownRoll &&
				GameRunner.playerState != GameRunner.PlayerState.spring &&
				   GameRunner.playerState != GameRunner.PlayerState.accelerate &&
				   GameRunner.playerState != GameRunner.PlayerState.jumploop &&
				GameRunner.isFinishMove){
				GameRunner.playerState = GameRunner.PlayerState.run;
			}
		}
		
		// While accelerating, every collider touched becomes a trigger so the player passes
		// through; OnTriggerExit sets only flyroad ones back to solid.
		if (GameRunner.playerState == GameRunner.PlayerState.accelerate) {
			hit.collider.isTrigger = true;
			return;
		}
		if(GameRunner.playerState == GameRunner.PlayerState.die
		   || !GameAttribute.GetMe().isPlaying)
			return;
		if(hit.gameObject.tag == "car" && GameAttribute.GetMe ().isPlaying){
			// The hit is judged by the contact normal. A z below -0.1 is a frontal crash. An x
			// below -0.9 or above 0.9 is a side shove. Any other normal, such as landing on a car
			// roof, has no effect here.
			if(hit.normal.z < -0.1){
				Debug.Log("hit.normal.z=" + hit.normal.z);
				// A held motor revives the player before the tutorial check is made; the "die"
				// trigger checks these in the opposite order.
				if(PlayerData.GetMe().Item_Type == ItemType.MOTOR ||
				   PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR ||
				   PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE ||
				   PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
					ReLive();
					return;
				}
				if(PlayerData.isTutorial == 1){
					TurialCollider();
					return;
				}
 
				if(GameRunner.playerState == GameRunner.PlayerState.accelerate)
				{
					return;
				}
				// Task progress is recorded before the state becomes die.
				IsDieTask();
				GameUIManager.uiManager.HideAllPanel();
				
				//碎碎声
				if(PlayerData.GetMe().Sex == "1"){
					SoundManager.GetMe().PlayEatCore("HitCar_Girl",false);
				}else{
					SoundManager.GetMe().PlayEatCore("HitCar_Boy",false);
				}
				//死亡
				GameRunner.playerState = GameRunner.PlayerState.die;
				GameRunner.animationManager.animationState = new
					AnimationManager.AnimationHandle (GameRunner.animationManager.Dead);
 
				// One particle from the shared hitcar emitter and one from each object tagged
				// "hitcar".
				GameRunner.hitcar.GetComponent<ParticleSystem>().Emit(1);
				GameObject[] objs = GameObject.FindGameObjectsWithTag("hitcar");
				foreach(GameObject obj in objs){
					obj.GetComponent<ParticleSystem>().Emit (1);
				}
 
				
				//震动
				GameObject targetObj = hit.gameObject.transform.parent.gameObject;
				if(targetObj.GetComponent<AudioSource>() != null ||
				   hit.gameObject.GetComponent<PlayCarSound>() != null ||
				   targetObj.GetComponent<PlayCarSound>() != null){
					GameRunner.MainCamera.GetComponent<FllowTarget>().SetPlayerFlying();
					// With the controller disabled, no further collision callbacks or Move calls
					// affect the player.
					GameRunner.characterController.enabled = false;
				}else{
					GameRunner.MainCamera.GetComponent<FllowTarget>().ActiveShake(
						GameRunner.MainCamera.GetComponent<FllowTarget>().increment_x,
						GameRunner.MainCamera.GetComponent<FllowTarget>().increment_y,
						GameRunner.MainCamera.GetComponent<FllowTarget>().increment_z);
					GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.DiePosition);
				}
				
			}else if(hit.normal.x < -0.9){//右撞
				// Shoves one lane by position state, Left to Center or Center to Right; a player
				// already in Right keeps the lane and gets only the sound, animation and rush
				// speed.
				if(PlayerData.GetMe().Sex == "1"){
					SoundManager.GetMe().PlayEatCore("CollictionWomen",false);
				}else{
					SoundManager.GetMe().PlayEatCore("Colliction",false);
				}
				// Each side shove adds one to the collision task counter.
				PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.COLLICTION);
 
				GameRunner.animationManager.animationState = new
					AnimationManager.AnimationHandle (GameRunner.animationManager.CCollisionRight);
				GameRunner.playerRushSpeed = GameAttribute.GetMe ().PlayerRushSpeed;
				if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Left){
					GameRunner.playerPostionState = GameRunner.PlayerPostionState.Center;
					GameRunner.isFinishMove = false;
					GameRunner.rushLift = true;
					GameRunner.rushRight = false;
				}else if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Center){
					GameRunner.playerPostionState = GameRunner.PlayerPostionState.Right;
					GameRunner.isFinishMove = false;
					GameRunner.rushLift = true;
					GameRunner.rushRight = false;
				}
				// Outside the tutorial a side shove counts toward the two-hit death in
				// SetColliderCount. It brings the follower near and schedules the counter reset
				// after disapperTime.
				if(PlayerData.isTutorial != 1) {
					StartCoroutine(SetColliderCount());
					GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.NearPosition);
					SoundManager.GetMe ().PlayFulisaSound ("FuLiSa", false);
					Invoke ("FulisaDisappear", GameRunner.fllowChacater.disapperTime);
				}
			}else if(hit.normal.x > 0.9){//左撞
				if(PlayerData.GetMe().Sex == "1"){
					SoundManager.GetMe().PlayEatCore("CollictionWomen",false);
				}else{
					SoundManager.GetMe().PlayEatCore("Colliction",false);
				}
				PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.COLLICTION);
				GameRunner.animationManager.animationState = new
					AnimationManager.AnimationHandle (GameRunner.animationManager.CCollisionLift);
				GameRunner.playerRushSpeed = GameAttribute.GetMe ().PlayerRushSpeed;
				if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Right){
					GameRunner.playerPostionState = GameRunner.PlayerPostionState.Center;
					GameRunner.isFinishMove = false;
					GameRunner.rushRight = true;
					GameRunner.rushLift = false;
				}else if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Center){
					GameRunner.playerPostionState = GameRunner.PlayerPostionState.Left;
					GameRunner.isFinishMove = false;
					GameRunner.rushRight = true;
					GameRunner.rushLift = false;
				}
				if(PlayerData.isTutorial != 1) {
					StartCoroutine(SetColliderCount());
					GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.NearPosition);
					Invoke ("FulisaDisappear", GameRunner.fllowChacater.disapperTime);
					SoundManager.GetMe ().PlayFulisaSound ("FuLiSa", false);
				}
			}
		}
	}
 
	//其他与物体碰撞 做出反应
	void OnCollisionEnter(Collision collision) {
		// The contact normals are drawn only in the editor's scene view. The sound plays only when
		// the impact speed is above 2.
		foreach (ContactPoint contact in collision.contacts) {
			Debug.DrawRay(contact.point, contact.normal, Color.white);
		}
		if (collision.relativeVelocity.magnitude > 2){
			audio.Play ();
			
		}
	}
	//死亡后统计数量
	public void IsDieTask() {
		Task task = GameTaskManager.GetMe().GetFirstTask();
		foreach (ChildTask child in task.ChildTask_List) {
			switch ((TASKTYPE)child.Type) {
			case TASKTYPE.TIME_OF_DIE:
				if(PlayerData.GetMe().time < child.ItemNumeble){
					PlayerDataTask pdt = PlayerData.GetMe().GetPlayerDataTask(child.ID);
					pdt.TaskCompliedNumber = child.ItemNumeble;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Makes flyroad solid again once the player has passed through it, whether after accelerating
	/// or from below.
	/// </summary>
	void OnTriggerExit(Collider c){
 
		if(c.gameObject.tag == "flyroad"){
			c.isTrigger = false;
		}
	}
 
	/// <summary>
	/// One smoke particle from the shared emitter and one from each object tagged "eat_daojusmoke".
	/// </summary>
	public void EatItemEffectAndSound(){
		SoundManager.GetMe().PlayEatCore("EatItem");
		GameRunner.eat_daojusmoke.GetComponent<ParticleSystem>().Emit(1);
		GameObject[] objs = GameObject.FindGameObjectsWithTag("eat_daojusmoke");
		foreach(GameObject obj in objs){
			obj.GetComponent<ParticleSystem>().Emit(1);
		}
	}
 
	//滑板
	public void Motor(bool isRandom){
		if(!isRandom && PlayerData.isTutorial == 0){
			PlayerDataItem pdi = PlayerData.GetMe().GetPlayerDataItem("6");
			if(pdi == null || pdi.count <= 0){
				return;
			}
			pdi.count -- ;
			PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.MOTOR,"0");
		}
		Item item = GameItemManager.GetMe().GetItemWithId("6");
		// If the motor is already out, zeroing the shared counter restarts its running CountDown
		// on the same bar, and no second bar is started.
		if(GameRunner.motor.gameObject.activeSelf)
		{
			item.Item_tiem_count = 0;
			return;
		}
		EatItemEffectAndSound();
		GameRunner.motor.gameObject.SetActive(true);
		// Adds MOTOR to the held combination; any value not listed, cloud combinations included,
		// becomes plain MOTOR.
		if(PlayerData.GetMe().Item_Type == ItemType.GUN){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.XIE){
			PlayerData.GetMe().Item_Type = ItemType.MOTORANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTORANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.MOTOR;
		}
		
		int level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		// Takes the first hidden bar; if every bar is showing, no countdown starts.
		foreach(GameObject progress in GameUIManager.progressList){
			
			if(progress.activeSelf == false)
			{
				// MotorNumber is shown by MotorDisappear during the cooldown, so it is hidden
				// here.
				progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
				progress.name = ItemType.MOTOR.ToString();
				progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = item.ItemSprite;
				// The typed CountDown makes the bar visible itself, so this branch does not call
				// SetActive.
				StartCoroutine(CountDown(time,progress,ItemType.MOTOR,item));
				break;
			}
		}
	}
 
	//碰撞检测
	void OnTriggerEnter(Collider c){
		// Triggers are ignored while accelerating and after death.
		if (GameRunner.playerState == GameRunner.PlayerState.accelerate) {
			return;
		}
		if(GameRunner.playerState == GameRunner.PlayerState.die)
			return;
		if(c.gameObject.tag == "collisionRight" ){//横移撞击-偏右
			PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.COLLICTION);
			GameRunner.animationManager.animationState = new
				AnimationManager.AnimationHandle (GameRunner.animationManager.CCollisionRight);
			// A sideways knock cuts speed to 50 below the base PlayerSpeed but does not count
			// toward the two-hit death; for example, a base of 60 gives 10.
			GameRunner.player_speed = GameAttribute.GetMe().PlayerSpeed-50;
			if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Left){
				GameRunner.playerPostionState = GameRunner.PlayerPostionState.Center;
				GameRunner.isFinishMove = false;
				GameRunner.rushLift = true;
				GameRunner.rushRight = false;
			}else if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Center){
				GameRunner.playerPostionState = GameRunner.PlayerPostionState.Right;
				GameRunner.isFinishMove = false;
				GameRunner.rushLift = true;
				GameRunner.rushRight = false;
			}
			
		}else if(c.gameObject.tag == "collisionLeft"){//横移撞击-偏左
			PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.COLLICTION);
			GameRunner.animationManager.animationState = new
				AnimationManager.AnimationHandle (GameRunner.animationManager.CCollisionLift);
			GameRunner.player_speed = GameAttribute.GetMe().PlayerSpeed-50;
			
			if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Right){
				GameRunner.playerPostionState = GameRunner.PlayerPostionState.Center;
				GameRunner.isFinishMove = false;
				GameRunner.rushRight = true;
				GameRunner.rushLift = false;
			}else if(GameRunner.playerPostionState == GameRunner.PlayerPostionState.Center){
				GameRunner.playerPostionState = GameRunner.PlayerPostionState.Left;
				GameRunner.isFinishMove = false;
				GameRunner.rushRight = true;
				GameRunner.rushLift = false;
			}
 
		}else if(c.gameObject.tag == "mixLeg"){//板凳撞击到
			if(PlayerData.GetMe().Sex == "1"){
				SoundManager.GetMe().PlayEatCore("CollictionWomen",false);
			}else{
				SoundManager.GetMe().PlayEatCore("Colliction",false);
			}
			PlayerData.GetMe().SetPlayerTaskItemNumber(PLAYERSTATE.COLLICTION);
			GameRunner.animationManager.animationState = new
				AnimationManager.AnimationHandle (GameRunner.animationManager.MixLeg);
			GameRunner.player_speed = GameAttribute.GetMe().PlayerSpeed-2;
			GameRunner.banjiao.GetComponent<ParticleSystem>().Emit(4);
			if(PlayerData.isTutorial != 1) {
				StartCoroutine(SetColliderCount());
				GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.NearPosition);
				Invoke ("FulisaDisappear", GameRunner.fllowChacater.disapperTime);
				SoundManager.GetMe ().PlayFulisaSound ("FuLiSa", false);
			}
		}else if(c.gameObject.tag == "die" && GameAttribute.GetMe().isPlaying){//其他碰撞方式死亡
			// Here the tutorial check comes before the motor revive, so a tutorial player keeps
			// the motor and is tweened back.
			if(PlayerData.isTutorial == 1){
				TurialCollider();
				return;
			}
			if(PlayerData.GetMe().Item_Type == ItemType.MOTOR ||
				PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR ||
				PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE ||
				PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
				ReLive();
				return;
			}
			if(GameRunner.playerState == GameRunner.PlayerState.accelerate)
			{
				return;
			}
			IsDieTask();
			GameUIManager.uiManager.HideAllPanel();
			if(PlayerData.GetMe().Sex == "1"){
				SoundManager.GetMe().PlayEatCore("HitCar_Girl",false);
			}else{
				SoundManager.GetMe().PlayEatCore("HitCar_Boy",false);
			}
			GameRunner.playerState = GameRunner.PlayerState.die;
			GameRunner.animationManager.animationState = new
					AnimationManager.AnimationHandle (GameRunner.animationManager.Dead);
			GameRunner.player_speed = 0;
			GameRunner.MainCamera.GetComponent<FllowTarget>().ActiveShake(
				GameRunner.MainCamera.GetComponent<FllowTarget>().increment_x,
				GameRunner.MainCamera.GetComponent<FllowTarget>().increment_y,
				GameRunner.MainCamera.GetComponent<FllowTarget>().increment_z);
			GameRunner.hitcar.GetComponent<ParticleSystem>().Emit(1);
			GameObject[] objs = GameObject.FindGameObjectsWithTag("hitcar");
			foreach(GameObject obj in objs){
				obj.GetComponent<ParticleSystem>().Emit (1);
			}
			GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.DiePosition);
			// After the death setup the player is moved 1 unit along -z.
			GameRunner.characterController.transform.position =
				new Vector3(GameRunner.characterController.transform.position.x,
				            GameRunner.characterController.transform.position.y,
				            GameRunner.characterController.transform.position.z - 1);
 
		}else if(c.gameObject.tag == "fly" || c.gameObject.tag == "begin_fly"){
			// Both tags start a flight; only "fly" is a pickup that is consumed.
			GameRunner.gameRunner.fly.SetActive(true);
			GameAttribute.GetMe().SetPlayerSpeed(9,true);
			Item fly = GameItemManager.GetMe().GetItemWithId ("1");
			int level = PlayerData.GetMe().GetItemLevel(fly.ItemID);
			// This time is replaced further down, so this first lookup has no effect on the timer.
			int time = ItemTimeManager.GetMe().GetItemTime(fly.ItemID,level);
			
			if(c.gameObject.tag == "fly"){
				
				c.GetComponent<AddSkyScore>().SetSkyScore(level);
				PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.CLOUD,"0");
				// Destroy takes effect at the end of the frame, so the tag check on the next lines
				// still reads this object.
				Destroy(c.gameObject);
			}
			
			if(c.gameObject.tag == "begin_fly"){
 
				GameAttribute.GetMe().isStartFly = true;
			}
			EatItemEffectAndSound();
			// Adds CLOUD to the held combination; NONE and any value not listed become plain
			// CLOUDE.
			if(PlayerData.GetMe().Item_Type == ItemType.MOTOR){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTOR;
			}else if(PlayerData.GetMe().Item_Type == ItemType.GUN){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDANDGUN;
			}else if(PlayerData.GetMe().Item_Type == ItemType.XIE){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDEANDXIE;
			}else if(PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDXIE;
			}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDGUN;
			}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDANDGUNANDXIE;
			}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE){
				PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDGUNANDXIE;
			}else{
				PlayerData.GetMe().Item_Type = ItemType.CLOUDE;
			}
			
			GameRunner.gameRunner.LoadPrefab(
				GameRunner.MainCamera.transform,new Vector3(0,-2f,5.7f),
				new Vector3(25,180,0),
				"fly",ResourcePath.item);
			
			// flySpeed is read after SetPlayerSpeed and sets the climb speed in playStateChange.
			flySpeed = GameAttribute.GetMe().PlayerSpeed;
			GameRunner.playerState = GameRunner.PlayerState.fly;
			GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle (GameRunner.animationManager.FlyUp);
			GameRunner.player_speed = GameAttribute.GetMe().PlayerSpeed + 3;
			
			if(c.gameObject.tag == "begin_fly")
			{	
				// A begin_fly start always lasts 5 seconds; a cloud pickup lasts as long as the
				// item's level allows.
				time = 5;
			}else{
				time = ItemTimeManager.GetMe().GetItemTime(fly.ItemID,level);
			}
			
			foreach(GameObject progress in GameUIManager.progressList){
				if(progress.activeSelf == false){
					progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
					progress.name = ItemType.CLOUDE.ToString();
					progress.SetActive(true);
					progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = fly.ItemSprite;
					StartCoroutine(CountDown(time,progress,ItemType.CLOUDE,fly));
					break;
				}
			}
		}else if(c.gameObject.tag == "xie"){//鞋子
			ColliderShoes(c.gameObject);
		}else if(c.gameObject.tag == "spring"){
			ColliderSpring(c.gameObject);
		}else if(c.gameObject.tag == "x2"){//倍数
			ColliderX2(c.gameObject);
		}else if(c.gameObject.tag == "gun"){
			ColliderGun(c.gameObject);
		}else if(c.gameObject.tag == "random"){//随机产生道具
			// Range with int arguments excludes the upper bound, so rdm_num is 1 to 4 and each
			// value has a case.
			int rdm_num = UnityEngine.Random.Range(1,5);
			Debug.Log("random=" + rdm_num);
			switch(rdm_num){
			case 1:
				ColliderShoes(c.gameObject);
				break;
			case 2:
				// Motor does not take the pickup object, so this case destroys it here; true skips
				// the inventory cost.
				Destroy(c.gameObject);
				Motor(true);
				break;
			case 3:
				ColliderX2(c.gameObject);
				break;
			case 4:
				ColliderGun(c.gameObject);
				break;
			}
		}else if(c.gameObject.tag == "baoxiang"){//百宝箱
			EatItemEffectAndSound();
			Destroy(c.gameObject);
			PlayerData.GetMe().AddItemToPlayerData(ITEMID.JIAONANG,1);
			PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.JIAONANG,"0");//任务-道具采集-加农炮
		}else if(c.gameObject.tag == "longzhu"){ //龙珠
			PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.LONGZHU,"0");
			Destroy(c.gameObject);
			EatItemEffectAndSound();
			PlayerData.GetMe().AddItemToPlayerData(ITEMID.LONGZHU,1);
		}else if(c.gameObject.tag == "jinbi_big"){//大的金币
			SoundManager.GetMe().PlayEatCore("EatCore");
			PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.BIG_JINBI,"0");
			Destroy(c.gameObject);
			// A flat 100 points, not scaled by PlayerData.multiple.
			PlayerData.GetMe().TotleScore += 100;
		}else if(c.gameObject.tag == "car" && c.gameObject.name == "face"){//面撞
			if(PlayerData.GetMe().Item_Type == ItemType.MOTOR ||
				PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR ||
				PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE ||
				PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
				ReLive();
				return;
			}
			if(PlayerData.isTutorial == 1){
				TurialCollider();
				return;
			}
			if(GameRunner.playerState == GameRunner.PlayerState.accelerate)
			{
				return;
			}
			IsDieTask();
			GameUIManager.uiManager.HideAllPanel();
			if(PlayerData.GetMe().Sex == "1"){
 
				SoundManager.GetMe().PlayEatCore("HitCar_Girl",false);
			}else{
				SoundManager.GetMe().PlayEatCore("HitCar_Boy",false);
			}
			GameRunner.playerState = GameRunner.PlayerState.die;
			GameRunner.animationManager.animationState = new
					AnimationManager.AnimationHandle (GameRunner.animationManager.Dead);
			
			
			GameRunner.hitcar.GetComponent<ParticleSystem>().Emit(1);
			GameObject[] objs = GameObject.FindGameObjectsWithTag("hitcar");
			foreach(GameObject obj in objs){
				obj.GetComponent<ParticleSystem>().Emit (1);
			}
			Debug.Log("face");
			GameRunner.MainCamera.GetComponent<FllowTarget>().SetPlayerFlying();
			GameRunner.characterController.enabled = false;
 
		}else if(c.gameObject.name == "Left"){//进入转弯新手教程
			// Each direction marker records its own position, raised by 0.2, as the tutorial
			// return point and shows only its matching hint.
			GameAttribute.GetMe().isTutorialTween = false;
			GameAttribute.GetMe().tutrial = TUTORIAL.LEFT;
			GameAttribute.GetMe().turial_pos = new Vector3(
				c.gameObject.transform.position.x,c.gameObject.transform.position.y + 0.2f,
				c.gameObject.transform.position.z);
			GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDown.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialUp.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialLeft.gameObject.SetActive(true);
			GameUIManager.uiManager.TutorialRight.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(false);
		}else if(c.gameObject.name == "Right"){
			GameAttribute.GetMe().isTutorialTween = false;
			GameAttribute.GetMe().tutrial = TUTORIAL.RIGHT;
			GameAttribute.GetMe().turial_pos = new Vector3(
				c.gameObject.transform.position.x,c.gameObject.transform.position.y + 0.2f,
				c.gameObject.transform.position.z);
			GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDown.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialUp.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialLeft.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialRight.gameObject.SetActive(true);
			GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(false);
		}else if(c.gameObject.name == "Up"){
			GameAttribute.GetMe().isTutorialTween = false;
			GameAttribute.GetMe().tutrial = TUTORIAL.UP;
			GameAttribute.GetMe().turial_pos = new Vector3(
				c.gameObject.transform.position.x,c.gameObject.transform.position.y + 0.2f,
				c.gameObject.transform.position.z);
			GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDown.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialUp.gameObject.SetActive(true);
			GameUIManager.uiManager.TutorialLeft.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialRight.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(false);
		}else if(c.gameObject.name == "Down"){
			GameAttribute.GetMe().isTutorialTween = false;
			GameAttribute.GetMe().tutrial = TUTORIAL.DOWN;
			GameAttribute.GetMe().turial_pos = new Vector3(
				c.gameObject.transform.position.x,c.gameObject.transform.position.y + 0.2f,
				c.gameObject.transform.position.z);
			GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDown.gameObject.SetActive(true);
			GameUIManager.uiManager.TutorialUp.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialLeft.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialRight.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(false);
		}else if(c.gameObject.name == "DoubleClick"){
			GameAttribute.GetMe().isTutorialTween = false;
			GameAttribute.GetMe().tutrial = TUTORIAL.DOUBLECLICK;
			GameAttribute.GetMe().turial_pos = new Vector3(
				c.gameObject.transform.position.x,c.gameObject.transform.position.y + 0.2f,
				c.gameObject.transform.position.z);
			GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(true);
			// The double-click marker is the only one that shows the tutorial text, filled from
			// UITextManager.
			GameUIManager.uiManager.Tutorial_Text.text = UITextManager.GetMe().GetUIText("Tutorial_Text").text_description;
			GameUIManager.uiManager.TutorialDown.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialUp.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialLeft.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialRight.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(true);
			GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(true);
		}else if(c.gameObject.name == "TutorialOver"){
			Debug.Log("c.gameObject.name=" + c.gameObject.name );
			// Clears the tutorial flag only once; after this a fatal hit kills instead of tweening
			// back.
			if(PlayerData.isTutorial == 1){
				PlayerData.isTutorial = 0;
				GameUIManager.uiManager.Tutorial_Text.text = UITextManager.GetMe().GetUIText("Tutorial_Completed").text_description;
				StartCoroutine(SetTuialTextDisable());
			}
		}else if(c.gameObject.name == "DirectOVer"){
			// Hides every hint without ending the tutorial.
			GameUIManager.uiManager.Tutorial_Text.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDown.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialUp.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialLeft.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialRight.gameObject.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_1.SetActive(false);
			GameUIManager.uiManager.TutorialDoubleClick_2.SetActive(false);
		}
 
 
 
		// Runs after the tag chain above. A flyroad that is still a trigger turns solid once the
		// character is higher than the road's origin, so the player can land on it. Example: road
		// at y 3, player at 3.5, collider set to solid.
		if(c.gameObject.tag == "flyroad"){
			if(!c.isTrigger)
				return;
			if(GameRunner.gameRunner.character.transform.position.y > c.transform.position.y){
				c.isTrigger = false;
			}
		}
	}
	//金币UI消失
	public void DistroySkyScore(){
		Transform trans = GameObject.Find("MapTemp").gameObject.transform;
		foreach (Transform child in trans) {
			Destroy(child.gameObject);
		}
	}
 
	//五倍积分
	public void AddFiveScore()
	{
		// Fixed at 5 while the timer runs; the plain CountDown sets AddStar back to 0 when it
		// ends.
		PlayerData.GetMe().AddStar = 5;
		PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.X5,"0");//任务-道具采集-五倍积分
		Item item = GameItemManager.GetMe().GetItemWithId(10.ToString());
		int level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		foreach(GameObject progress in GameUIManager.progressList){
			if(progress.activeSelf == false)
			{
				progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
				progress.SetActive(true);
				progress.name = ItemType.X5.ToString();
				progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = item.ItemSprite;
				Item drug_FiveTimes = GameItemManager.GetMe().GetItemWithId (10.ToString ());
				// Zeroing the counter starts the timer from full, or restarts it if one is already
				// running.
				drug_FiveTimes.Item_tiem_count = 0;
				StartCoroutine (CountDown (time, progress,drug_FiveTimes));
				break;
			}
		}
	}
 
	/// <summary>
	/// Same CLOUD merge and camera prefab as a flight, but in the accelerate state. In that state
	/// OnControllerColliderHit turns obstacles into triggers and OnTriggerEnter ignores everything.
	/// </summary>
	public void Accelerate(){
		PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.ACCELERATE,"0");//任务-道具采集-飞行
		if(PlayerData.GetMe().Item_Type == ItemType.MOTOR){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUN){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDGUN;
		}else if(PlayerData.GetMe().Item_Type == ItemType.XIE){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDEANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDGUN;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDGUNANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDGUNANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.CLOUDE;
		}
		// Sampled once here and used as the climb speed in playStateChange.
		acclicateSpeed = GameAttribute.GetMe ().PlayerAccelerate;
		GameRunner.gameRunner.LoadPrefab(
			GameRunner.MainCamera.transform,new Vector3(0,-2f,5.7f),
			new Vector3(25,180,0),
			"fly",ResourcePath.item);
		GameRunner.playerState = GameRunner.PlayerState.accelerate;
		GameRunner.animationManager.animationState = new 
			AnimationManager.AnimationHandle (GameRunner.animationManager.Accelerate);
		Item item = GameItemManager.GetMe().GetItemWithId (11.ToString ());
		int level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		item.Item_tiem_count = 0;
		foreach(GameObject progress in GameUIManager.progressList){
			if(progress.activeSelf == false){
				progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
				progress.name = ItemType.CLOUDE.ToString();
				progress.SetActive(true);
				progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = item.ItemSprite;
				// Typed as CLOUDE, so the end of the timer runs CloudDisappear, which returns the
				// player to flyDown.
				StartCoroutine(CountDown(time,progress,ItemType.CLOUDE,item));
				break;
			}
		}
	}
 
	//弹簧
	public void ColliderSpring(GameObject obj)
	{
		SoundManager.GetMe().PlayEatCore("Spring",false);
		GameAttribute.GetMe().SetPlayerSpeed(9,true);
		// The spring's parent must carry a SpringItem, which makes its coins visible before the
		// spring object is destroyed.
		obj.transform.parent.gameObject.GetComponent<SpringItem> ().SetJinbiVisable ();
		Destroy(obj);
		// Starts the climb at full speed; playStateChange lowers it every frame.
		springSpeed = GameAttribute.GetMe().SpringSpeed;
		GameRunner.playerState = GameRunner.PlayerState.spring;
		GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle (GameRunner.animationManager.Spring);
		GameRunner.big_jump.SetActive(true);
		PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.SPRING,"0");//任务-道具采集-弹簧鞋
	}
 
	#region 双倍积分
	public void ColliderX2(GameObject obj)
	{
		EatItemEffectAndSound();
		Item x2 = GameItemManager.GetMe().GetItemWithId (9.ToString ());
		// The shared counter is zeroed on every pickup, so a repeat pickup restarts a running
		// timer.
		x2.Item_tiem_count = 0;
		// While doubling is already active (multiple is not 1), a repeat pickup is only consumed.
		// This keeps multiple from going to 4.
		if(PlayerData.GetMe().multiple != 1){
			Destroy(obj);
			return;
		}
		// 1 becomes 2; the int CountDown overload divides by the same 2 when it ends, bringing it
		// back to 1.
		PlayerData.GetMe().multiple *= 2;
		PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.X2,"0");//任务-道具采集-双倍积分
		Destroy(obj);
		Item item = GameItemManager.GetMe().GetItemWithId (9.ToString ());
		int level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		foreach(GameObject progress in GameUIManager.progressList){
			if(progress.activeSelf == false)
			{
				progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
				progress.SetActive(true);
				progress.name = ItemType.X2.ToString();
				progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = item.ItemSprite;
				StartCoroutine(CountDown(time,progress,2,x2));
				break;
			}
		}
	}
	#endregion
 
	#region 枪
	public void ColliderGun(GameObject obj)
	{
		Item item = GameItemManager.GetMe().GetItemWithId (5.ToString ());
		// Zeroed before the gun check, so picking up a second gun restarts the running gun timer.
		item.Item_tiem_count = 0;
		PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.GUN,"0");//任务-道具采集-炸弹
		Destroy(obj);
		EatItemEffectAndSound();
		if(PlayerData.GetMe().Item_Type == ItemType.GUN || 
			PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE || 
			PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR || 
			PlayerData.GetMe ().Item_Type == ItemType.GUNANDMOTORANDXIE) {
			return;
		}
		GameRunner.gun.gameObject.SetActive(true);
		// Adds GUN to the held combination; any value not listed, cloud combinations included,
		// becomes plain GUN.
		if(PlayerData.GetMe().Item_Type == ItemType.MOTOR){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.XIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTORANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.GUN;
		}
		Debug.Log("PlayerData.GetMe().Item_Type=" + PlayerData.GetMe().Item_Type);
		Item gun = GameItemManager.GetMe().GetItemWithId (5.ToString ());
		int level = PlayerData.GetMe().GetItemLevel(gun.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(gun.ItemID,level);
		foreach(GameObject progress in GameUIManager.progressList){
			if(progress.activeSelf == false)
			{
				progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
				progress.name = ItemType.GUN.ToString();
				progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = gun.ItemSprite;
				StartCoroutine(CountDown(time,progress,ItemType.GUN,gun));
				break;
			}
		}
		
	}
	#endregion
 
	#region 鞋
	public void ColliderShoes(GameObject obj)
	{
		Item item = GameItemManager.GetMe().GetItemWithId(4.ToString());
		// Zeroed before the shoe check, so picking up a second pair restarts the running shoe
		// timer.
		item.Item_tiem_count = 0;
		PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.XIE,"0");//任务-道具采集-鞋
		Destroy(obj);
		EatItemEffectAndSound();
		if(PlayerData.GetMe().Item_Type == ItemType.XIE ||
			PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE ||
			PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE ||
		   PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE){
			return;
		}
		
		// Adds XIE to the held combination; any value not listed, cloud combinations included,
		// becomes plain XIE.
		if(PlayerData.GetMe().Item_Type == ItemType.GUN){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.MOTOR){
			PlayerData.GetMe().Item_Type = ItemType.MOTORANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTORANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.XIE;
		}
 
		GameRunner.xie.SetActive(true);
		Item xie = GameItemManager.GetMe().GetItemWithId (4.ToString ());
		int level = PlayerData.GetMe().GetItemLevel(xie.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(xie.ItemID,level);
		foreach(GameObject progress in GameUIManager.progressList){
			if(progress.activeSelf == false)
			{
				progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
				progress.name = ItemType.XIE.ToString();
				progress.transform.FindChild("ItemSprite").GetComponent<UISprite>().spriteName = xie.ItemSprite;
				StartCoroutine(CountDown(time,progress,ItemType.XIE,xie));
				break;
			}
		}
	}
	#endregion
 
	//飞行结束恢复状态
	private void CloudDisappear(){
		// Removes the CLOUD part and keeps the rest; a value not listed becomes NONE.
		if(PlayerData.GetMe().Item_Type == ItemType.CLOUDEANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.XIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDGUN){
			PlayerData.GetMe().Item_Type = ItemType.GUN;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDMOTOR){
			PlayerData.GetMe().Item_Type = ItemType.MOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDMOTORANDGUN){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDGUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDMOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.MOTORANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDMOTORANDGUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTORANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.NONE;
		}
		// The player drops into flyDown only when the run is still going; after death the state is
		// left as it is.
		if(GameAttribute.GetMe().isPlaying){
			GameRunner.player_speed = GameAttribute.GetMe().PlayerSpeed;
			GameRunner.animationManager.animationState = new AnimationManager.AnimationHandle (GameRunner.animationManager.FlyDown);
			GameRunner.playerState = GameRunner.PlayerState.flyDown;
			GameRunner.player_speed = GameAttribute.GetMe().PlayerSpeed;
		}
		
		// Expects the "fly" prefab that LoadPrefab attached under the camera.
		Destroy(GameRunner.MainCamera.transform.FindChild("fly").gameObject);
		GameRunner.gameRunner.fly.SetActive(false);
	}
	//恢复初始值
	public void SetEffectStop(){
 
		//状态值
		PlayerData.GetMe ().Item_Type = ItemType.NONE;
		//双倍金币
		Item item = GameItemManager.GetMe().GetItemWithId (9.ToString ());
		int level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		int time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		item.Item_tiem_count = time;
		//停止飞行
		item = GameItemManager.GetMe().GetItemWithId (11.ToString ());
		level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		item.Item_tiem_count = time;
		//五倍金币
		item = GameItemManager.GetMe().GetItemWithId (10.ToString ());
		level = PlayerData.GetMe().GetItemLevel(item.ItemID);
		time = ItemTimeManager.GetMe().GetItemTime(item.ItemID,level);
		item.Item_tiem_count = time;
	}
	/// <summary>
	/// Counts up in real seconds until the counter passes time. The bar shows the part left: time 8
	/// with a counter of 2 gives 0.75. yield return 0 waits one frame per step.
	/// </summary>
	public IEnumerator CountDown(float time,GameObject obj,Item item)
	{
		obj.SetActive(true);
		UISlider progress = obj.transform.FindChild("Progress Bar").GetComponent<UISlider>();
		while(item.Item_tiem_count <= time){
			item.Item_tiem_count += 1 * Time.deltaTime;
			progress.value = 1 -  item.Item_tiem_count/time;
			yield return 0;
		}
		obj.SetActive(false);
		// Ends the five-times bonus.
		PlayerData.GetMe().AddStar = 0;
	}
 
	/// <summary>
	/// Same timing as the overload above. At the end it divides PlayerData.multiple by the factor
	/// it was started with.
	/// </summary>
	public IEnumerator CountDown(float time,GameObject obj,int multiple,Item item){
		obj.SetActive(true);
		UISlider progress = obj.transform.FindChild("Progress Bar").GetComponent<UISlider>();
		while(item.Item_tiem_count <= time){
			item.Item_tiem_count += 1 * Time.deltaTime;
			progress.value = 1 -  item.Item_tiem_count/time;
			yield return 0;
		}
		obj.SetActive(false);
		PlayerData.GetMe().multiple /= multiple;
	}
 
	/// <summary>
	/// Timer for items held in Item_Type. It stops early once Item_Type is NONE (for example after
	/// ReLive) or the player has died, and still runs the cleanup below.
	/// </summary>
	public IEnumerator CountDown(float time,GameObject obj,ItemType type,Item item){
 
		obj.SetActive(true);
		UISlider progress = obj.transform.FindChild("Progress Bar").GetComponent<UISlider>();
		while(item.Item_tiem_count <= time){
			if(PlayerData.GetMe().Item_Type == ItemType.NONE || GameAttribute.GetMe().isDied) break;
			// During fly or spring, XIE and MOTOR timers stop counting and the motor model is
			// hidden; every other type keeps counting.
			if(GameRunner.playerState == GameRunner.PlayerState.fly ||
			   GameRunner.playerState == GameRunner.PlayerState.spring)
			{
				if(type == ItemType.CLOUDE){
					item.Item_tiem_count += 1 * Time.deltaTime;
					progress.value = 1 - item.Item_tiem_count/time;
				}else if(type == ItemType.GUN){
					item.Item_tiem_count += 1 * Time.deltaTime;
					progress.value = 1 - item.Item_tiem_count/time;
				}else if(type == ItemType.XIE){
					progress.value = 1 - item.Item_tiem_count/time;
				}else if(type == ItemType.MOTOR){
					GameRunner.motor.SetActive(false);
					progress.value = 1 - item.Item_tiem_count/time;
				}else{
					item.Item_tiem_count += 1 * Time.deltaTime;
					progress.value = 1 - item.Item_tiem_count/time;
				}
			}else{
				// Back on the ground, a paused motor is shown again before its timer goes on
				// counting.
				if(type == ItemType.MOTOR && 
					GameRunner.motor.activeSelf == false){
					GameRunner.motor.SetActive(true);
				}
				item.Item_tiem_count += 1 * Time.deltaTime;
				progress.value = 1 - item.Item_tiem_count/time;
			}
			yield return 0;
		}
		// Reset so the next pickup of this item starts from full.
		item.Item_tiem_count = 0;
		
		// The motor bar stays visible because MotorDisappear turns it into the cooldown count
		// display.
		if(type != ItemType.MOTOR){
			obj.SetActive(false);
		}
		SoundManager.GetMe().StopSound();
		if(type == ItemType.MOTOR){
			// The motor task counts only a motor that ran out, not one ended by death or by the
			// item state being cleared.
			if(!GameAttribute.GetMe().isDied && PlayerData.GetMe().Item_Type != ItemType.NONE){
				PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.MOTOR,"1");
			}
			SoundManager.GetMe().PlayEatCore("MotorBroken");
			MotorDisappear(obj);
		}
		if(type == ItemType.GUN) {
			SoundManager.GetMe().PlayEatCore("ItemOver");
			GunDisappear();
		}
		if(type == ItemType.XIE) {
			SoundManager.GetMe().PlayEatCore("ItemOver");
			XieDisappear();
		}
		if(type == ItemType.CLOUDE) {
			SoundManager.GetMe().PlayEatCore("ItemOver");
			CloudDisappear();//飞行道具结束后复位
			DistroySkyScore();
		}
	}
 
	//粉头像消失
	private void FulisaDisappear(){
		// The counter is reset even after death, but the follower stays put after death.
		GameAttribute.GetMe ().colliderCount = 0;
		if (GameAttribute.GetMe ().isDied) {
			return;
		}
		GameRunner.fllowChacater.SetTargetFllowPosition(GameRunner.fllowChacater.FarPosition);
	}
 
 
 
	private void XieDisappear(){
		GameRunner.xie.SetActive(false);
		// Removes only the XIE part; any value not listed becomes NONE.
		if(PlayerData.GetMe().Item_Type == ItemType.XIE){
			PlayerData.GetMe().Item_Type = ItemType.NONE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUN;
		}else if(PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.MOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDMOTOR;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.NONE;
		}
	}
 
	private void GunDisappear(){
		GameRunner.gun.gameObject.SetActive(false);
		// Removes the GUN part, cloud combinations included; any value not listed becomes NONE.
		if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR){
			PlayerData.GetMe().Item_Type = ItemType.MOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.XIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.MOTORANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDGUN){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDGUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDEANDXIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDMOTORANDGUN){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTOR;
		}else if(PlayerData.GetMe().Item_Type == ItemType.CLOUDANDMOTORANDGUNANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.CLOUDANDMOTORANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.NONE;
		}
	}
 
	private void MotorDisappear(GameObject progress){
		GameRunner.motor.gameObject.SetActive(false);
		// Removes the MOTOR part; any value not listed becomes NONE.
		if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTOR){
			PlayerData.GetMe().Item_Type = ItemType.GUN;
		}else if(PlayerData.GetMe().Item_Type == ItemType.MOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.XIE;
		}else if(PlayerData.GetMe().Item_Type == ItemType.GUNANDMOTORANDXIE){
			PlayerData.GetMe().Item_Type = ItemType.GUNANDXIE;
		}else{
			PlayerData.GetMe().Item_Type = ItemType.NONE;
		}
		// Motor use stays off for the 5-second cooldown in EnabelUseMotor; during it the bar shows
		// the remaining motor count.
		GameAttribute.GetMe().isEnableUseMotor = false;
		progress.transform.FindChild("ItemSprite").gameObject.SetActive(false);
		progress.transform.FindChild("Progress Bar").gameObject.SetActive(false);
		progress.transform.FindChild("Sprite").gameObject.SetActive(false);
		progress.transform.FindChild("MotorNumber").gameObject.SetActive(true);
		// A board from a random pickup may leave no board item in the inventory: none left is 0.
		PlayerDataItem boards = PlayerData.GetMe().GetPlayerDataItem(6.ToString());
		progress.transform.FindChild("MotorNumber/count").GetComponent<UILabel>().text = boards == null ? "0" : boards.count.ToString();
		StartCoroutine(EnabelUseMotor(progress));
	}
 
	IEnumerator EnabelUseMotor(GameObject progress){
		// After 5 seconds motor use is allowed again. The bar's children are restored and the bar
		// is hidden so the next pickup can take it.
		yield return new WaitForSeconds(5f);
		GameAttribute.GetMe().isEnableUseMotor = true;
		progress.transform.FindChild("ItemSprite").gameObject.SetActive(true);
		progress.transform.FindChild("Progress Bar").gameObject.SetActive(true);
		progress.transform.FindChild("Sprite").gameObject.SetActive(true);
		progress.transform.FindChild("MotorNumber").gameObject.SetActive(false);
		progress.SetActive(false);
	}
 
	/// <summary>
	/// flyHigh is the local y ceiling for fly and accelerate. springSpeed is the current upward
	/// spring speed and drops every frame. flySpeed and acclicateSpeed are the climb speeds sampled
	/// when those states begin.
	/// </summary>
	private float flyHigh;
	private float springSpeed;
	private float flySpeed;
	private float acclicateSpeed;
	private float distance;
	private GameUIManager uiManager;
	void playStateChange(){
		
		// A flight climbs until it reaches flyHigh; from then on SetPlayerSpeed(9, false) is
		// called every frame the player stays at the ceiling.
		if(GameRunner.playerState == GameRunner.PlayerState.fly){
			if(GameRunner.characterController.transform.localPosition.y < flyHigh){
				GameRunner.characterController.Move(
					Vector3.up  * flySpeed * Time.deltaTime);
			}else{
				GameAttribute.GetMe().SetPlayerSpeed(9,false);
			}
			
		}
		// The spring speed falls by 5.5 per second. Example: a start of 11 rises for about 2
		// seconds. The first frame it goes below 0 hides the jump effect, makes one small move
		// down and pins the speed at 0.
		if(GameRunner.playerState == GameRunner.PlayerState.spring){
			if(springSpeed > 0){
				GameRunner.characterController.Move(
					Vector3.up * springSpeed * Time.deltaTime);
				springSpeed -= 5.5f * Time.deltaTime;
			}else if (springSpeed < 0){
				GameRunner.big_jump.SetActive(false);
				
				GameRunner.characterController.Move(
					Vector3.up * springSpeed * Time.deltaTime);
				springSpeed = 0;
			}
		}else{
			if(GameRunner.big_jump != null)
			{
				GameRunner.big_jump.SetActive(false);
			}
			springSpeed = GameAttribute.GetMe().SpringSpeed;
		}
		
		
		// Accelerate climbs to the same ceiling and then holds that height.
		if(GameRunner.playerState == GameRunner.PlayerState.accelerate){
			if(GameRunner.characterController.transform.localPosition.y < flyHigh){
				GameRunner.characterController.Move(
					Vector3.up * acclicateSpeed * Time.deltaTime);
			}else{
				
			}
		}
	}
		
	public void PlayerAlaleiAnimation(){
	}
}
